/*
 * On each enable, turns off emission in all child particle systems, then one frame later turns
 * emission back on and restarts them.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;
	
	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (var ps in systems)
		{
			ps.enableEmission = false;
		}
		
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null;
		foreach (var ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
	
}
