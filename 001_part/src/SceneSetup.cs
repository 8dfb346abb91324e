/*
 * Plain per-platform settings that Scene.SetupScene applies: physics step, per-layer cull
 * distances and fog, with one SceneSetup each for mobile and desktop.
 */
using UnityEngine;

[System.Serializable]
public class SceneSetup {
	public SceneSetupEngine engine;
	public SceneSetupOcclusion occlusion;
	public FogSetup fog;
}

[System.Serializable]
public class SceneSetupEngine {
	public float physicsTimeStep = 0.04f;
}

[System.Serializable]
public class SceneSetupOcclusion {
	/// <summary>
	/// Distances in world units; SetupScene writes these into camera cull layers 16 to 20.
	/// </summary>
	public float cullSceneSFX = 120;
	public float	cullLargeProps = 45;
	public float	cullMediumProps = 30;
	public float	cullSmallProps = 12.5f;
	public float	cullActors = 45;
}

[System.Serializable]
public class FogSetup {
	public bool useFog;
	public Color fogColor;
	public Color ambientLight;
	public float startDistance = 80;
	/// <summary>
	/// Also becomes the camera's far clip plane in SetupScene.
	/// </summary>
	public float endDistance = 120;
	public float lensFlareDistanceMultiplier = 33;
}
