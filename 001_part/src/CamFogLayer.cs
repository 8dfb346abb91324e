using UnityEngine;
using System;

// Fog for this camera only: Scene turns the global fog off and sets useFog here instead.
[Serializable]
public class CamFogLayer : MonoBehaviour {
	[NonSerialized]
	public static CamFogLayer com;
	public bool useFog;
	private bool sceneFog;

	public virtual void Awake () {
		com = this;
	}

	public virtual void OnPreRender () {
		sceneFog = RenderSettings.fog;
		RenderSettings.fog = useFog;
	}

	public virtual void OnPostRender () {
		RenderSettings.fog = sceneFog;
	}
}
