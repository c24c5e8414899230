/*
 * On enable, stops and clears each active particle system in the hierarchy, then plays them all
 * again one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;
	
	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem ps in systems)
		{
			ps.Stop (true);
			ps.Clear (true);
		}
		StartCoroutine ("WaitFrame");
	}
	
	IEnumerator WaitFrame ()
	{
		yield return null;
		foreach (ParticleSystem ps in systems)
		{
			ps.Play (true);
		}
	}
}
