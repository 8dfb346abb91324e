/*
 * Spins its object about its local up axis at speed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingRotation : MonoBehaviour
{
	public float speed;

	public LoadingRotation()
	{
		speed = 45;
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up * (Time.deltaTime * speed));
	}

	public virtual void Main()
	{
	}
}
