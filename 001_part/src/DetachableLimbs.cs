/*
 * Drives a detached limb from flight to removal: each child's renderer is gathered into a Limbs
 * array, and physics runs until the body slows down or a timeout passes. At that point the object
 * freezes. Once the limb duration counted from spawn has run out, it fades and then goes back to
 * the LimbsPool or is destroyed. Start covers first-time setup and OnSpawned resets all state for
 * pooled reuse. Update only advances the timers and opacity, while FixedUpdate reads them to pick
 * each transition.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class DetachableLimbs
	: MonoBehaviour
{
	/// <summary>
	/// Set only by OnSpawned; at the end of the fade it chooses pool despawn over destruction.
	/// </summary>
	private bool spawned;
	/// <summary>
	/// Stays false until Begin runs after a short delay, so the near-zero speed right after
	/// spawning is not taken as settled.
	/// </summary>
	private bool track;
	private bool fadingOut;
	public GameObject[] deactivateGameObjects;
	/// <summary>
	/// Seconds until the limb settles whatever its speed; reset to 10 on each spawn.
	/// </summary>
	private float rigidbodyTimeOut = 10f;
	/// <summary>
	/// Counts down from Start or spawn, not from settling, so the time spent in flight is part of
	/// this delay.
	/// </summary>
	private float timeBeforeFade = 60f;
	private float fadeOutTime = 3f;
	/// <summary>
	/// Alpha written to every limb material while fading; falls from 1 to 0.
	/// </summary>
	private float fadeOpacity = 1f;
	private Limbs[] limbs;

	public virtual void Start()
	{
		timeBeforeFade = Engine.options
			.limbDuration;
		if (!rigidbody)
		{
			Debug.Log((((("DETACHABLE OBJECT: " + gameObject.name) + " was not setup correctly")
				+ ", and was destroyed on start") as object));
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			SetupLimbsArray();
			Invoke("Begin", 1f);
		}
	}

	public virtual void SetupLimbsArray()
	{
		// One entry per direct child, in child order; a child without a Renderer still gets an
		// entry whose renderer stays null, and the loops elsewhere skip it.
		limbs = new Limbs[transform.childCount];
		int i = 0;
		Transform limb;
		IEnumerator enu = UnityRuntimeServices.GetEnumerator(transform);
		while (enu.MoveNext())
		{
			object current = enu.Current;
			if (!(current is Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
			}
			limb = (Transform)current;
			if (null != limb)
			{
				limbs[(i)] = new Limbs();
				if ((Renderer)(limb.GetComponent(typeof(Renderer))) != null)
				{
					limbs[(i)].theRenderer = (Renderer)(limb.GetComponent(typeof(Renderer)));
					UnityRuntimeServices.Update(enu, limb);
					limbs[(i)].originalMaterial = limbs[(i)].theRenderer.sharedMaterial;
					limbs[(i)].originalShader = limbs[(i)].theRenderer.sharedMaterial.shader;
					limbs[(i)].transparentShader = Shader.Find("Transparent/Bumped Diffuse");
				}
			}
			i++;
		}
	}

	/// <summary>
	/// Pool callback that puts a reused limb back in its flying state: timers and flags reset,
	/// physics and collision re-enabled, original materials restored and hidden objects
	/// reactivated.
	/// </summary>
	public virtual void OnSpawned()
	{
		spawned = true;
		track = false;
		fadingOut = false;
		timeBeforeFade = Engine.options
			.limbDuration;
		rigidbodyTimeOut = 10f;
		fadeOpacity = 1f;
		if (rigidbody)
		{
			gameObject.rigidbody.isKinematic = false;
		}
		if (collider)
		{
			gameObject.collider.enabled = true;
		}
		if ((RigidbodyAudioCollider)(GetComponent(typeof(RigidbodyAudioCollider))) != null)
		{
			((RigidbodyAudioCollider)(GetComponent(typeof(RigidbodyAudioCollider))))
				.enabled = true;
		}
		if (this.limbs == null || this.limbs.Length == 0)
		{
			this.SetupLimbsArray();
		}
		else
		{
			Limbs[] array = this.limbs;
			for (int i = 0; i < array.Length; i++)
			{
				Limbs ui = array[i];
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(ui, null) && ui.theRenderer != null)
				{
					// Reading material makes a per-renderer copy if none exists, so this check and
					// the Destroy discard that copy before the shared original is put back.
					if (ui.theRenderer.material != null)
					{
						UnityEngine.Object.Destroy(ui.theRenderer.material);
						ui.theRenderer.material = ui.originalMaterial;
					}
				}
			}
		}
		int j = 0;
		GameObject[] array2 = deactivateGameObjects;
		for (int k = array2.Length; j < k; j++)
		{
			GameObject go = array2[j];
			if (null != go)
			{
				go.SetActive(true);
			}
		}
		// Half a second here, against one second in Start, before settling can be detected.
		Invoke("Begin", 0.5f);
	}

	public virtual void Begin()
	{
		track = true;
	}

	public virtual void Update()
	{
		rigidbodyTimeOut -= Time.deltaTime;
		timeBeforeFade -= Time.deltaTime;
		// Opacity drops only once fading has begun and the delay has run out; with fadeOutTime 3
		// it goes from 1 to 0 in about 3 seconds.
		if (fadingOut && fadeOpacity > 0f && timeBeforeFade <= 0f)
		{
			fadeOpacity -= Time.deltaTime / fadeOutTime;
		}
	}

	public virtual void FixedUpdate()
	{
		bool ps = true;
		if (!fadingOut && rigidbody)
		{
			// && binds tighter than ||, so the timeout settles the limb even before Begin sets
			// track; speed 0.05 with track true settles it, and so does any speed after 10
			// seconds.
			if (rigidbody.velocity.magnitude < 0.1f && track || rigidbodyTimeOut <= 0f)
			{
				fadingOut = true;
				if (Engine.options
					.shaders != 0)
				{
					Limbs[] array = limbs;
					for (int i = 0; i < array.Length; i++)
					{
						Limbs limb = array[i];
						if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(limb, null) && limb.theRenderer != null && limb.transparentShader != null)
						{
							// Switches to the transparent shader so the later alpha writes are
							// visible.
							limb.theRenderer.material.shader = limb.transparentShader;
							Color color = limb.theRenderer.material.color;
							color.a = fadeOpacity;
							limb.theRenderer.material.color = color;
						}
					}
				}
				int j = 0;
				GameObject[] array2 = deactivateGameObjects;
				for (int k = array2.Length; j < k; j++)
				{
					GameObject go = array2[j];
					if (null != go)
					{
						go.SetActive(false);
					}
				}
				if (rigidbody)
				{
					gameObject.rigidbody.isKinematic = true;
				}
				if (collider)
				{
					gameObject.collider.enabled = false;
				}
				if ((RigidbodyAudioCollider)(GetComponent(typeof(RigidbodyAudioCollider))) != null)
				{
					((RigidbodyAudioCollider)(GetComponent(typeof(RigidbodyAudioCollider))))
						.enabled = false;
				}
			}
		}
		else if (fadingOut == ps)
		{
			// Reached only while fading; nothing changes until the fade delay runs out.
			if (timeBeforeFade <= 0f)
			{
				// With the shaders option at zero the transparent shader was never applied, so the
				// limb is removed as soon as the delay ends, without a fade.
				if (Engine.options
					.shaders != 0)
				{
					if (fadeOpacity > 0f)
					{
						Limbs[] array3 = limbs;
						for (int l = 0; l < array3.Length; l++)
						{
							Limbs limb2 = array3[l];
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(limb2, null) && limb2.theRenderer != null)
							{
								Color color2 = limb2.theRenderer.material.color;
								color2.a = fadeOpacity;
								limb2.theRenderer.material.color = color2;
							}
						}
					}
					else
					{
						Limbs[] array4 = limbs;
						for (int m = 0; m < array4.Length; m++)
						{
							Limbs limb3 = array4[m];
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(limb3, null) && limb3.theRenderer != null)
							{
								Color color3 = limb3.theRenderer.material.color;
								color3.a = fadeOpacity;
								limb3.theRenderer.material.color = color3;
							}
						}
						// Opacity has reached zero: flags are cleared so the object can be reused,
						// pooled copies go back to LimbsPool and others are destroyed.
						track = false;
						fadingOut = false;
						if (spawned)
						{
							spawned = false;
							PathologicalGames.PoolManager.Pools["LimbsPool"].Despawn(transform);
						}
						else
						{
							CleanAndDestroy();
						}
					}
				}
				else if (spawned)
				{
					spawned = false;
					PathologicalGames.PoolManager.Pools["LimbsPool"].Despawn(transform);
				}
				else
				{
					CleanAndDestroy();
				}
			}
		}
	}

	/// <summary>
	/// For limbs that did not come from the pool: destroys the material copies, the deactivation
	/// objects, the physics components and finally the game object.
	/// </summary>
	public virtual void CleanAndDestroy()
	{
		Limbs[] array = limbs;
		for (int i = 0; i < array.Length; i++)
		{
			Limbs ui = array[i];
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(ui, null) && ui.theRenderer != null)
			{
				UnityEngine.Object.Destroy(ui.theRenderer.material);
			}
		}
		int j = 0;
		GameObject[] array2 = deactivateGameObjects;
		for (int k = array2.Length; j < k; j++)
		{
			GameObject go = array2[j];
			if (null != go)
			{
				UnityEngine.Object.Destroy(go);
			}
		}
		if (rigidbody)
		{
			UnityEngine.Object.Destroy(gameObject.rigidbody);
		}
		if (collider)
		{
			UnityEngine.Object.Destroy(gameObject.collider);
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
