/*
 * Hides this object's renderer in every frame the game is dead or paused, and shows it otherwise.
 */
using UnityEngine;

public class TapButtons : MonoBehaviour {

	void Update () 
	{
		if(InGameController.Instance.IsDead || InGameController.Instance.IsPause)
		{
			GetComponent<Renderer>().enabled = false;
		}
		else
		{
			GetComponent<Renderer>().enabled = true;	
		}	
	}
}
