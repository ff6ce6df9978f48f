/*
 * A MonoBehaviour with an empty OnEnable, so enabling it runs nothing.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
	private void OnEnable() {
	}	
}
