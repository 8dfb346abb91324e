/*
 * Removes its whole game object as soon as it wakes.
 */
using UnityEngine;
[System.Serializable]
public class Destroy : MonoBehaviour{

public virtual void Awake(){
	Object.Destroy(gameObject);
}
public virtual void Main () {

}
}
