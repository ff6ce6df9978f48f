using UnityEngine;

public class TimedDestroyer : MonoBehaviour
{
	public float Timeout = 1f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// Destroys this object Timeout seconds after Start runs.
		Object.Destroy(gameObject, Timeout);
	}
}
