/*
 * Keeps a shadow object on the surface below its parent by casting a ray down from the parent and
 * hiding the renderer when nothing is hit. The ray runs each physics step or each late frame, as
 * runFixedUpdate chooses. With runOnce, Start places the shadow a single time and then removes
 * this component, leaving the shadow where it was put.
 */
using UnityEngine;

[System.Serializable] public class BlobShadow : MonoBehaviour
{
	// This code renders a blobby shadow under a characters feet. Just attach to a shadow child transform
	
	public float shadowOffset = 0.05f;
	public float raycastHeightOffset;
	public Transform overrideParentXZ;

	private Transform theParent;
	private Renderer theRenderer;
	private RaycastHit hit;
	private int layerMask = 2562560;
	private Vector3 newPosition;
	public  bool smoothShadowMovement;
	public  float smoothSpeed = 3;
	public  bool runFixedUpdate = true;
	
	public bool debugRaycast;

	public bool runOnce;
	
	public virtual void Start ()
	{
		theParent = transform.parent;
		theRenderer = renderer;

		layerMask = 2562560;
		
		if(runOnce)
		{
			Run ();
			Destroy(this);
		}
	}
	
	public virtual void LateUpdate ()
	{
		if(!runFixedUpdate)
			Run();
	}
	
	public virtual void FixedUpdate ()
	{
		if(runFixedUpdate)	
			Run();

	}
	
	public virtual void Run ()
	{
		if(theParent != null)
		if(theRenderer != null)
		if(Physics.Raycast(theParent.position + new Vector3(0,raycastHeightOffset,0), theParent.TransformDirection(-Vector3.up), out hit, Mathf.Infinity, layerMask))
		{
			if(debugRaycast == true) Debug.Log(gameObject.name + " - BLOB SHADOW: we hit " + hit.transform.gameObject.name + " tag: " + hit.transform.gameObject.tag);
			
			// The shadow sits shadowOffset above the hit along world down, e.g. with no
			// raycastHeightOffset, a hit 2 units below the parent puts it 1.95 units under it.
			newPosition = theParent.position + new Vector3(0,raycastHeightOffset,0) + (-Vector3.up * (hit.distance - shadowOffset));
			
			if(overrideParentXZ != null)
			{
				newPosition.x = overrideParentXZ.position.x;
				newPosition.z = overrideParentXZ.position.z;
			}
					
			if(smoothShadowMovement == false)
				transform.position = newPosition;
			else
			{
				// Height is set at once and only X and Z are eased, closing Time.deltaTime *
				// smoothSpeed of the gap per call, e.g. 0.02 * 3 = 6%.
				float yNew = newPosition.y; Vector3 xx = transform.position; xx.y = yNew; transform.position = xx;
				transform.position = Vector3.Lerp(transform.position, newPosition, Time.deltaTime * smoothSpeed);
			}
						
			theRenderer.enabled = true;
		}
		else
		{
			if(debugRaycast == true) Debug.Log(gameObject.name + " - BLOB SHADOW: Didn't hit anything");
			
			theRenderer.enabled = false;
		}
	}
}
