/*
 * Shows a gore piece for a set time, fades it during its last second, then returns it to the
 * BloodPool or destroys it. Awake records each renderer's starting local pose and material so that
 * OnSpawned can restore them on reuse. FixedUpdate runs the countdown that ends in despawn or
 * CleanAndDestroy.
 */
using System;
using UnityEngine;

[Serializable]
public class GoreParts
	: MonoBehaviour
{
	public Renderer[] renderers;
	private Vector3[] startPositions;
	private Quaternion[] startRotations;
	private Material[] startMaterials;
	public bool spawned;
	public float secondsToShow = 5f;
	/// <summary>
	/// Seconds left to show; reset to secondsToShow in Awake and on each spawn.
	/// </summary>
	public float countdown = 5f;
	public Transform createAnotherObjectFromBloodPool;

	public virtual void Awake()
	{
		if (renderers.Length > 0)
		{
			startPositions = new Vector3[renderers.Length];
			startRotations = new Quaternion[renderers.Length];
			startMaterials = new Material[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				startPositions[(i)] = renderers[(i)].transform.localPosition;
				startRotations[(i)] = renderers[(i)].transform.localRotation;
				startMaterials[(i)] = renderers[(i)].sharedMaterial;
				// Each renderer gets its own copy, so alpha changes leave the shared original in
				// startMaterials untouched.
				renderers[(i)].material = (Material)(UnityEngine.Object.Instantiate(renderers[(i)].sharedMaterial) as Material);
			}
		}
		countdown = secondsToShow;
	}

	public virtual void OnSpawned()
	{
		print("GORE PARTS - ON SPAWNED");
		// When options exist and gore is turned off, the piece is removed at once, through the
		// pool if one named BloodPool exists.
		if (null != Engine.options
			&& !Engine.options
				.useGore)
		{
			if (PathologicalGames.PoolManager.Pools.ContainsKey("BloodPool"))
			{
				PathologicalGames.PoolManager.Pools["BloodPool"].Despawn(transform);
			}
			else
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		else
		{
			spawned = true;
			countdown = secondsToShow;
			if (renderers.Length > 0)
			{
				for (int i = 0; i < renderers.Length; i++)
				{
					renderers[(i)].transform.localPosition = startPositions[(i)];
					renderers[(i)].transform.localRotation = startRotations[(i)];
					if (renderers[(i)].material != null)
					{
						// Drops the faded copy from the last use before making a fresh one from
						// the original, which brings alpha back to full.
						UnityEngine.Object.Destroy(renderers[(i)].material);
					}
					renderers[(i)].material = (Material)(UnityEngine.Object.Instantiate(startMaterials[(i)]) as Material);
				}
			}
			// Optionally creates a companion object at this position and rotation, from the pool
			// when one is available.
			if (null != createAnotherObjectFromBloodPool)
			{
				if (PathologicalGames.PoolManager.Pools.ContainsKey("BloodPool"))
				{
					PathologicalGames.PoolManager.Pools["BloodPool"].Spawn(createAnotherObjectFromBloodPool
						, transform.position
						, transform.rotation);
				}
				else
				{
					UnityEngine.Object.Instantiate(createAnotherObjectFromBloodPool
						, transform.position
						, transform.rotation);
				}
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (countdown > 0f)
		{
			countdown -= Time.deltaTime;
			for (int i = 0; i < renderers.Length; i++)
			{
				// Alpha follows the remaining time clamped to 0..1, so the piece stays opaque
				// until its last second; with 0.25 seconds left, alpha is 0.25.
				float num = Mathf.Clamp(countdown, 0f, 1f);
				Color color = renderers[(i)].material.color;
				color.a = num;
				renderers[(i)].material.color = color;
			}
		}
		else if (spawned)
		{
			// Only spawned copies are despawned; objects placed directly are destroyed instead.
			spawned = false;
			PathologicalGames.PoolManager.Pools["BloodPool"].Despawn(transform);
		}
		else
		{
			CleanAndDestroy();
		}
	}

	/// <summary>
	/// Destroys each renderer's material copy, and the collider and rigidbody on that renderer's
	/// object, then the renderer itself, then this object.
	/// </summary>
	public virtual void CleanAndDestroy()
	{
		if (renderers.Length > 0)
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[(i)] != null)
				{
					if (renderers[(i)].material != null)
					{
						UnityEngine.Object.Destroy(renderers[(i)].material);
					}
					if (renderers[(i)].collider != null)
					{
						UnityEngine.Object.Destroy(renderers[(i)].collider);
					}
					if (renderers[(i)].rigidbody != null)
					{
						UnityEngine.Object.Destroy(renderers[(i)].rigidbody);
					}
					UnityEngine.Object.Destroy(renderers[(i)]);
				}
			}
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
