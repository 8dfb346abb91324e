/*
 * Turns the referenced medic Alliance hostile by setting it to ENEMY when MedicFightsPlayer runs.
 */
using System;
using UnityEngine;

[Serializable]
public class ThePrisonFirstFloor : MonoBehaviour
{
	public Alliance medicAlliance;

	public virtual void MedicFightsPlayer()
	{
		if (medicAlliance != null)
		{
			medicAlliance.alliance = ALLIANCE.ENEMY;
		}
	}

	public virtual void Main()
	{
	}
}
