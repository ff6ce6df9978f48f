/*
 * Shows the score from two runs ago, read from ScoreController, in the attached TextMesh.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class SecondLastShopScore : RefreshableParent 
{
	public override void Refresh ()
	{
		GetComponent<TextMesh>().text = string.Empty + ScoreController.Instance.SecondLastScore;
	}
}
