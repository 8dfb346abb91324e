/*
 * Sets or clears the scene skybox at start, and can call Start again on the LensFlareController
 * found on the object named "Main Camera".
 */
using UnityEngine;

[System.Serializable]
public class SetSkyMaterial : MonoBehaviour
{
	public Material skyBox;
	public bool 	removeSkyBox;
	public bool 	resetLensFlares;
		
	public virtual void Start()
{
		if(skyBox!=null)
			RenderSettings.skybox = skyBox;
		
		// Runs after the assignment above, so when skyBox and removeSkyBox are both set, the
		// skybox ends up null.
		if(removeSkyBox)
			RenderSettings.skybox = null;
		
		// I need to force the script to reincarnate and re-grab the Skybox
		if(resetLensFlares && (GameObject.Find("Main Camera")!=null) && ((LensFlareController)GameObject.Find("Main Camera").GetComponent(typeof(LensFlareController))!=null))
		{
			LensFlareController script = (LensFlareController)GameObject.Find("Main Camera").GetComponent(typeof(LensFlareController));
			
			if(script!=null)
				script.Start();
		}
	}
	
	public virtual void  Main()
{
	}
}
