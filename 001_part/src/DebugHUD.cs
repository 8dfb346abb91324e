/*
 * Picks up camera components in Awake, using the bloom assigned in the Inspector or else the one
 * on the object named "Camera". A frame after Start it turns off real-time shadows on this
 * object's light and switches every BlobShadow on as the cheap substitute.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DebugHUD : MonoBehaviour {


	private float timer;
	
	/// <summary>
	/// Four 64 by 64 squares at x 16, stacked 80 pixels apart from y 100 to 340.
	/// </summary>
	private Rect rect;
	private Rect rect2;
	private Rect rect3;
	private Rect rect4;
	
	public FastBloom bloom;
	
	public CamMode cm;
	
	public ZoomCamera zc;
	
	//1 = camMode
	//2 = ZoomCamera
	public int camSwitcher;
	
	public virtual void Awake () {
		rect = new Rect(16,100,64,64);
		rect2 = new Rect(16,180,64,64);
		rect3 = new Rect(16,260,64,64);
		rect4 = new Rect(16, 340, 64,64);
		
		
		if(bloom == null && GameObject.Find("Camera") != null && (FastBloom)GameObject.Find("Camera").GetComponent(typeof(FastBloom)) != null)
		{
			bloom = (FastBloom)GameObject.Find("Camera").GetComponent(typeof(FastBloom));
		
		}
		
		if((CamMode)FindObjectOfType(typeof(CamMode)) != null)
		{
			// Keeps the first match found, even if the field was already assigned.
			cm = FindObjectOfType(typeof(CamMode)) as CamMode;
		}
		
		if((ZoomCamera)FindObjectOfType(typeof(ZoomCamera)) != null)
		{
			zc = FindObjectOfType(typeof(ZoomCamera)) as ZoomCamera;
		}
	} //Awake
	
	
	
	public virtual IEnumerator Start () {
		//let load
		yield return 2;
		
		//if there is a light on this script, disable the shadows at the beginning of the level
		//heavy light shadows are too expensive for mobile
		if(light != null)
		{
			light.shadows = LightShadows.None;
			ToggleBlobShadows(true);
		}
	
	} //Start()
	
	public virtual void ToggleBlobShadows(bool toggle) {
		BlobShadow[] blobShadows = FindObjectsOfType(typeof(BlobShadow)) as BlobShadow[];
		
		if(blobShadows.Length > 0)
		{
			foreach(BlobShadow ui in blobShadows)
			{
				if(ui != null)
				{
					// Both the renderer and the script are switched, hiding the blob and stopping
					// its updates together.
					if(ui.gameObject.renderer != null)
					{
						ui.gameObject.renderer.enabled = toggle;
					}
					
					ui.enabled = toggle;
				}
			}//end for loop
		}
		
	} //end ToggleBlobShadows()
	
	
}
