/*
 * Awake switches the screen to auto-rotation and copies the four allowed orientations into Screen.
 * Start then waits one second and destroys its own GameObject when destroyWhenDone is set.
 */
using UnityEngine;
using System.Collections;

//SCREEN ROTATION (v1.00)
//Set up the screen's auto-rotation.

[System.Serializable]
public class SetupScreenRotation : MonoBehaviour {
	
	public bool autorotateToPortrait = false;
	public bool autorotateToPortraitUpsideDown = false;
	public bool autorotateToLandscapeLeft = true;
	public bool autorotateToLandscapeRight = true;
	public bool destroyWhenDone = true;
	
	/// <summary>
	/// Screen settings are global, so they remain in effect after this object is destroyed.
	/// </summary>
	public virtual void Awake (){
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToPortrait = autorotateToPortrait;
		Screen.autorotateToPortraitUpsideDown = autorotateToPortraitUpsideDown;
		Screen.autorotateToLandscapeLeft = autorotateToLandscapeLeft;
		Screen.autorotateToLandscapeRight = autorotateToLandscapeRight;
	}
	
	public virtual IEnumerator  Start (){
		if(destroyWhenDone) {
			// The object is destroyed one second after Start begins; with destroyWhenDone off,
			// Start ends at once and the object stays.
			yield return new WaitForSeconds(1);
			Destroy(gameObject);
		}
	}
	
	public virtual void Main (){}
}
