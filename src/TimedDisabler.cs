/*
 * Each time the object starts or is enabled, a coroutine deactivates it after Timeout seconds.
 */
using UnityEngine;
using System.Collections;

public class TimedDisabler : MonoBehaviour
{
	public float Timeout = 1f;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		Deactivate();
	}

	void OnEnable()
	{
		Deactivate();
	}

	IEnumerator DisableAfter(float timeout)
	{
		yield return new WaitForSeconds(timeout);
		
		// Deactivating the object stops its coroutines, so the next enable starts a fresh timer.
		gameObject.SetActive(false);
	}

	void Deactivate(){
		StartCoroutine(DisableAfter(Timeout));
	}

}
