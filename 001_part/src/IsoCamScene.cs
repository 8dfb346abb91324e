/*
 * Keeps a list of objects that a camera event can move off their normal layers, and puts them back
 * afterwards. Awake records each object's starting layer and caches its renderer. Hide then puts
 * the hide list on layer 26 and the stopZoom list on layer 2. Show restores the recorded layers
 * and turns the cached renderers back on. Show depends on the values that Awake recorded.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IsoCamScene : MonoBehaviour {
	
	[System.NonSerialized]
	public static IsoCamScene com;
	
	public IsoSetup[] hide;
	public IsoSetupZoom[] stopZoom;
	
	/// <summary>
	/// Publishes the latest instance as com, then records each object's layer before any Hide call
	/// can change it.
	/// </summary>
	public virtual void Awake () {
		com = this;
		
		if(hide.Length > 0) {
			foreach (IsoSetup ui in hide) {
				if(ui.obj != null) {
					if(ui.obj.renderer != null) ui.theRenderer = ui.obj.renderer;
					ui.originalLayer = ui.obj.layer;
				}
			}
		}
		
		if(stopZoom.Length > 0) {
			foreach (IsoSetupZoom up in stopZoom) {
				if(up.obj != null) up.originalLayer = up.obj.layer;
			}
		}
	}
	
	public virtual IEnumerator  Hide (){
		if(hide.Length > 0) {
			foreach (IsoSetup ui in hide) {
				if(ui.obj != null) ui.obj.layer = 26;
			}
		}
		if(stopZoom.Length > 0) {
			foreach (IsoSetupZoom up in stopZoom) {
				if(up.obj != null) {
					up.obj.layer = 2;
					if(up.recursive) {
						// With recursive set, the GetComponentsInChildren search includes the
						// root's own Transform and every descendant.
						foreach (Component comp in up.obj.GetComponentsInChildren(typeof(Transform))) {
							if(comp != null) (comp as Transform).gameObject.layer = 2;
						}
					}
				}
			}
		}
		yield return 1;
	}
	
	public virtual IEnumerator  Show (){
		if(hide.Length > 0) {
			foreach (IsoSetup ui in hide) {
				if(ui.obj != null) {
					if(ui.obj.renderer != null) ui.theRenderer.enabled = true;
					ui.obj.layer = ui.originalLayer;
				}
			}
		}
		if(stopZoom.Length > 0) {
			foreach (IsoSetupZoom up in stopZoom) {
				if(up.obj != null) {
					up.obj.layer = up.originalLayer;
					if(up.recursive) {
						foreach (Component comp in up.obj.GetComponentsInChildren(typeof(Transform))) {
							// Every descendant gets the root's recorded layer, not its own earlier
							// layer.
							if(comp != null) (comp as Transform).gameObject.layer = up.originalLayer;
						}
					}
				}
			}
		}
		yield return 1;
	}
	
	public virtual void Main (){}
}
