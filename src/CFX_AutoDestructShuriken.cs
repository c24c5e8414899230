/*
 * Polls the attached particle system every half second after enabling, and once neither it nor any
 * child has live particles, deactivates or destroys its GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = this.GetComponent<ParticleSystem>();
		
        while(ps!=null)
		{
			yield return new WaitForSeconds(0.5f);
            //shuriken
            if(!ps.IsAlive(true))
			{
            	if(OnlyDeactivate)
            	{
                	gameObject.SetActive(false);
            	}
            	else
              		GameObject.Destroy(gameObject);
				// Stops polling after acting once.
				break;
			}

        }
	}
}
