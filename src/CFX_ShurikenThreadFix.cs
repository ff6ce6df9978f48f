/*
 * On each enable, turns off emission on every ParticleSystem in this object and its children. One
 * frame later it turns emission back on and restarts them, children included.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    ParticleSystem[] systems;

	void OnEnable()
    {
		systems = GetComponentsInChildren<ParticleSystem>();

		foreach(ParticleSystem ps in systems)
        {
			ps.enableEmission = false;
		}

		StartCoroutine("WaitFrame");
	}

	System.Collections.IEnumerator WaitFrame()
    {
		yield return null;

		foreach(ParticleSystem ps in systems)
        {
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
