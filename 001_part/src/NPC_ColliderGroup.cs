/*
 * Turns off the renderer of each direct child at start, while the children themselves stay active.
 */
using UnityEngine;

[System.Serializable]
public class NPC_ColliderGroup : MonoBehaviour {

	public virtual void Start () {
		foreach (Transform child in transform) {
			if(child.gameObject.renderer != null) {
				child.gameObject.renderer.enabled = false;	
			}
		}
	}

	public virtual void Main (){}
}
