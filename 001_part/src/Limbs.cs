/*
 * Holds one renderer's original material, original shader and transparent shader.
 */
using UnityEngine;

[System.Serializable]
public class Limbs {

	public Renderer theRenderer;
	public Material originalMaterial;
	public Shader originalShader;
	public Shader transparentShader;
}
