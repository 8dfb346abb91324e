/*
 * Fades the screen to black with a full-screen texture while lowering every audio source found at
 * Start, then loads the BlackToLoading scene once fully opaque. Update advances alpha and volume
 * and OnGUI draws with that alpha. Both do nothing while PostBrutalLoadLevel.loading is true.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class InitiateLoadingScreen : MonoBehaviour
{
	public Texture2D black;

	public float fadeMultiplier;

	public bool fadeOutAudio;

	private float alpha;

	private Rect theRect;

	private AudioSource[] audiosources;

	private float volume;

	public InitiateLoadingScreen()
	{
		fadeMultiplier = 0.5f;
		fadeOutAudio = true;
		volume = 1;
	}

	public virtual void Start()
	{
		if (fadeOutAudio)
		{
			audiosources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		}
	}

	public virtual void Update()
	{
		if (RuntimeServices.EqualityOperator(typeof(PostBrutalLoadLevel), null) || (!RuntimeServices.EqualityOperator(typeof(PostBrutalLoadLevel), null) && !PostBrutalLoadLevel.loading))
		{
			// The rect reaches two pixels past every edge so no border of the screen stays
			// uncovered.
			theRect = new Rect(-2, -2, Screen.width + 4, Screen.height + 4);
			if (alpha >= 1)
			{
				Application.LoadLevel("BlackToLoading");
				return;
			}
			// With fadeMultiplier 0.5, alpha reaches 1 after about two seconds.
			alpha += Time.deltaTime * fadeMultiplier;
			if (!RuntimeServices.EqualityOperator(audiosources, null) && audiosources.Length > 0)
			{
				// Volume trails the fade by 0.1, so alpha 0.5 gives 0.4. Sources are only lowered,
				// never raised.
				volume = Mathf.Clamp(1 - alpha - 0.1f, 0, 1);
				foreach (AudioSource source in audiosources)
				{
					if (source != null && source.volume > volume)
					{
						source.volume = volume;
					}
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		if (RuntimeServices.EqualityOperator(typeof(PostBrutalLoadLevel), null) || (!RuntimeServices.EqualityOperator(typeof(PostBrutalLoadLevel), null) && !PostBrutalLoadLevel.loading))
		{
			// A lower depth draws this texture in front of other GUI.
			GUI.depth = -100;
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			if (black != null)
			{
				GUI.DrawTexture(theRect, black);
			}
		}
	}

	public virtual void Main()
	{
	}
}
