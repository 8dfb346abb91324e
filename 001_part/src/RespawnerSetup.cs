/*
 * Groups two shaders and one material as serializable inspector data.
 */
using System;
using UnityEngine;

[Serializable]
public class RespawnerSetup
{
	public Shader originalShader;
	public Shader transparentShader;
	public Material originalMaterial;
}
