/*
 * Writes the running score into the attached TextMesh when refreshed.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class CurrentScore : RefreshableParent {

	public override void Refresh ()
	{
		GetComponent<TextMesh>().text = string.Empty + ScoreController.Instance.Score;
	}
}
