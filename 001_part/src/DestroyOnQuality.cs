/*
 * Removes its game object at Start when the current quality level equals qualityToDelete.
 */
using UnityEngine;
[System.Serializable]
public class DestroyOnQuality : MonoBehaviour{
	public int qualityToDelete;
	public bool debugInEditor;
	public virtual void Start () {
		if(QualitySettings.GetQualityLevel()==qualityToDelete)Destroy(gameObject);
	}
	public virtual void Main () {

	}
}
