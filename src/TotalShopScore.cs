/*
 * Shows the lifetime total of floors destroyed in the attached TextMesh.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TotalShopScore : RefreshableParent {

	public override void Refresh ()
	{
		GetComponent<TextMesh>().text = string.Empty + ScoreController.Instance.TotalFloorDestroyed;
	}
}
