/*
 * Removes its game object on MOBILE builds, and in the editor only when debugInEditor is also set.
 */
using UnityEngine;
[System.Serializable]
public class DestroyOnMobile : MonoBehaviour{
public bool debugInEditor;//allow debug on editor
public virtual void Start () {
if(Application.isEditor && Engine.build==ENGINEBUILD.MOBILE && debugInEditor || !Application.isEditor && Engine.build==ENGINEBUILD.MOBILE)Destroy(gameObject);
}
public virtual void Main () {

}
}
