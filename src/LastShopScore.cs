/*
 * Shows the previous run's stored score, read from ScoreController, in the attached TextMesh.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LastShopScore : RefreshableParent {

	public override void Refresh () 
	{
		GetComponent<TextMesh>().text = string.Empty + ScoreController.Instance.LastScore;
	}
}
