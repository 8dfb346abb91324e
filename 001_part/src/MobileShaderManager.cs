/*
 * Resolves each from/to shader name pair, rewrites matching shaders on all child renderer
 * materials, then removes itself when running outside the editor.
 */
using UnityEngine;

[System.Serializable]
public class MobileShaderManager : MonoBehaviour {
public MSM_ShaderConvertions[] convert;//the 2x storage to convert
public bool EnableOnEditor;//allow mobile mode on editor
	public virtual void Start () {
	// Converts on any MOBILE build, and also in the editor whenever EnableOnEditor is set,
	// whatever the build.
	if(Engine.build==ENGINEBUILD.MOBILE || Application.isEditor && EnableOnEditor )if(convert.Length>0){
		foreach(MSM_ShaderConvertions a in convert){
		a.fromShader=Shader.Find(a.from);
		a.toShader=Shader.Find(a.to);
			if(a.fromShader==null || a.toShader==null)Debug.Log("MOBILE SHADER MANAGER - Shaders were NOT found for the group: "+a.from);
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
		foreach(MSM_ShaderConvertions a in convert){
			// A pair with an unresolved shader is skipped silently, and a material that matches no
			// pair keeps its shader.
			if(a.fromShader!=null && a.toShader!=null && mat.shader==a.fromShader)mat.shader=a.toShader;
		}
	}
	public virtual void Main () {

	}
}
