/*
 * Sets a negative mip-map bias on the main and bump textures of the first two materials, so
 * sharper mip levels are sampled.
 */
using UnityEngine;

public class mipmap : MonoBehaviour {
	public float qd=-0.5f;//quality drop
	
	// Use this for initialization
	void Start () {
		bool t = true;
		if(renderer!=null)
		if(renderer.sharedMaterials!=null){
			if(renderer.sharedMaterials.Length >= 1)
			if(renderer.sharedMaterials[0]!=null && renderer.sharedMaterials[0].mainTexture!=null)
				renderer.sharedMaterials[0].mainTexture.mipMapBias=qd;

			if(renderer.sharedMaterials.Length >= 1)
			if(renderer.sharedMaterials[0]!=null)
			if(renderer.sharedMaterials[0].HasProperty("_BumpMap")==t && renderer.sharedMaterials[0].GetTexture("_BumpMap")!=null)
				renderer.sharedMaterials[0].GetTexture("_BumpMap").mipMapBias=qd;

			if(renderer.sharedMaterials.Length >= 2)
			if(renderer.sharedMaterials[1]!=null && renderer.sharedMaterials[1].mainTexture!=null){
				renderer.sharedMaterials[1].mainTexture.mipMapBias=qd;
			}

			if(renderer.sharedMaterials.Length >= 2)
			if(renderer.sharedMaterials[1]!=null)
			if(renderer.sharedMaterials[1].HasProperty("_BumpMap")==t && renderer.sharedMaterials[1].GetTexture("_BumpMap")!=null)
				renderer.sharedMaterials[1].GetTexture("_BumpMap").mipMapBias=qd;
		}
	}
}
