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
		if(renderer.materials!=null){
			if(renderer.materials.Length >= 1)
			if(renderer.materials[0]!=null)
				renderer.materials[0].mainTexture.mipMapBias=qd;

			if(renderer.materials.Length >= 1)
			if(renderer.materials[0]!=null)
			if(renderer.materials[0].HasProperty("_BumpMap")==t)
				renderer.materials[0].GetTexture("_BumpMap").mipMapBias=qd;

			if(renderer.materials.Length >= 2)
			if(renderer.materials[1]!=null){
				renderer.materials[1].mainTexture.mipMapBias=qd;
			}

			if(renderer.materials.Length >= 2)
			if(renderer.materials[1]!=null)
			if(renderer.materials[1].HasProperty("_BumpMap")==t)
				renderer.materials[1].GetTexture("_BumpMap").mipMapBias=qd;
		}
	}
}
