/*
 * Exposes the most recently awakened SFX through the static com, so other code can reach its
 * effect Transforms, which are assignable in the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class SFX : MonoBehaviour
{
	[NonSerialized]
	public static SFX com;
	public Transform blackSmoke;
	public Transform burnedAlive;
	public Transform electricHit;
	public Transform bigExplosian;
	public Transform smallExplosian;
	public Transform impactDirt;
	public Transform revive;

	public virtual void Awake()
	{
		com = this;
	}

	public virtual void Main()
	{
	}
}
