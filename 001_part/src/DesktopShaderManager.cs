/*
 * Swaps shaders on renderer materials under this object for desktop builds. Start resolves each
 * named from/to pair with Shader.Find, then sends every child material to ProcessMaterial, which
 * replaces matching shaders. Outside the editor the component removes itself afterwards.
 */
using UnityEngine;
[System.Serializable]
public class MSM_ShaderConvertions{
public string from;
public string to;
public Shader fromShader;
public Shader toShader;
}

[System.Serializable]
public class DesktopShaderManager : MonoBehaviour {
public MSM_ShaderConvertions[] convert;//the 2x storage to convert
public bool EnableOnEditor;//allow desktop mode on editor
	public virtual void Start () {
	// Converts only when the build is DESKTOP and the game is either outside the editor or has
	// EnableOnEditor set.
	if((Engine.build==ENGINEBUILD.DESKTOP && !Application.isEditor) || Application.isEditor && EnableOnEditor && Engine.build==ENGINEBUILD.DESKTOP)if(convert.Length>0){
		foreach(MSM_ShaderConvertions a in convert){
		a.fromShader=Shader.Find(a.from);
		a.toShader=Shader.Find(a.to);
			if(a.fromShader==null || a.toShader==null)Debug.Log("MOBILE DESKTOP MANAGER - Shaders were NOT found for the group: "+a.from);
		}
		Component[] list=gameObject.GetComponentsInChildren(typeof(Renderer));
			if(list.Length>0){
				foreach(Renderer a3 in list){
					if(a3!=null && a3.materials.Length>0){
						foreach(Material _mat in a3.materials){
							if(_mat!=null) ProcessMaterial(_mat);
						}
					
					}
				}
			
			}
		
		}
	if(!Application.isEditor) Destroy(this);
	}
	public virtual void ProcessMaterial(Material mat){
		// Pairs are checked in order against the material's current shader, so pairs A to B then B
		// to C turn an A material into C.
		foreach(MSM_ShaderConvertions a in convert){
			if(a.fromShader!=null && a.toShader!=null && mat.shader==a.fromShader)mat.shader=a.toShader;
			else Debug.Log("No: "+mat.shader.name);
		}
	}
	public virtual void Main () {

	}
}
