/*
 * Map camera that stays off except for one frame when CaptureMap runs, with its culling mask
 * chosen from the player's map skill and a per-level minimum. Awake clamps the minimum to 0..3 and
 * publishes the instance through com. Start then passes the clamped minimum to MiniMap.com.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LevelMap : MonoBehaviour
{
	[NonSerialized]
	public static LevelMap com;

	public RenderTexture renderTex;

	public bool capture;

	public LayerMask level0Mask;

	public LayerMask level1Mask;

	public LayerMask level2Mask;

	public LayerMask level3Mask;

	public int minimumLevelMask;

	public LevelMap()
	{
	}

	public virtual void Awake()
	{
		camera.enabled = false;
		camera.useOcclusionCulling = false;
		capture = false;
		minimumLevelMask = Mathf.Clamp(minimumLevelMask, 0, 3);
		com = this;
	}

	public virtual System.Collections.IEnumerator CaptureMap()
	{
		// The mask follows the higher of skills.map and minimumLevelMask. For example, map 0 with
		// minimum 2 gives level2Mask, and map 3 with minimum 2 gives level3Mask. A skill level
		// outside 0..3 matches no branch and leaves the mask as it was.
		if (!RuntimeServices.EqualityOperator(typeof(PlayerController), null) && PlayerController.pc != null)
		{
			if (PlayerController.pc.skills.map == 0 && minimumLevelMask <= 0)
			{
				camera.cullingMask = level0Mask;
			}
			else if ((PlayerController.pc.skills.map == 1 && minimumLevelMask <= 1) || (minimumLevelMask == 1 && PlayerController.pc.skills.map < 1))
			{
				camera.cullingMask = level1Mask;
			}
			else if ((PlayerController.pc.skills.map == 2 && minimumLevelMask <= 2) || (minimumLevelMask == 2 && PlayerController.pc.skills.map < 2))
			{
				camera.cullingMask = level2Mask;
			}
			else if ((PlayerController.pc.skills.map == 3 && minimumLevelMask <= 3) || (minimumLevelMask == 3 && PlayerController.pc.skills.map < 3))
			{
				camera.cullingMask = level3Mask;
			}
		}
		Debug.Log("LEVELMAP - Capturing...");
		capture = false;
		// The camera stays enabled across one yielded frame so it renders once, then it is
		// switched off.
		camera.enabled = true;
		yield return null;
		Debug.Log("LEVELMAP - Capture Complete.");
		camera.enabled = false;
	}

	public virtual void Start()
	{
		if (MiniMap.com != null)
		{
			MiniMap.com.minimumLevelMask = minimumLevelMask;
		}
	}

	public virtual void Main()
	{
	}
}
