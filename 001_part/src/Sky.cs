/*
 * Slowly rolls this object about its own Z axis at speed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Sky : MonoBehaviour
{
	public float speed;

	public Sky()
	{
		this.speed = 0.5f;
	}

	public virtual void Update()
	{
		this.transform.Rotate(Vector3.forward * (Time.deltaTime * this.speed));
	}

	public virtual void Main()
	{
	}
}
