/*
 * Counts down effectDuration after every enable, then stops the particle system together with its
 * children and disables any CFX3_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour {

	public float effectDuration = 2.5f;
	float d;

	void OnEnable ()
	{	
		d = effectDuration;
	}

	void Update () {
		if (d > 0)
		{
			d -= Time.deltaTime;
			if ( d<= 0)
			{
				particleSystem.Stop(true);

				CFX3_Demo_Translate trans = gameObject.GetComponent<CFX3_Demo_Translate>();
				if (trans != null)
					trans.enabled = false;
			}

		}
	}
}
