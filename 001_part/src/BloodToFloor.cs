/*
 * Drops a decal onto the surface below it once: Start casts one ray down from just above its
 * position, moves it shadowOffset above the hit point and shows the renderer, then removes this
 * component.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Renderer))]
public class BloodToFloor : MonoBehaviour
{
	public float shadowOffset = 0.01f;
	private Transform theParent;
	private Renderer theRenderer;
	private RaycastHit hit;
	private int layerMask = 1<<8 | 1<<10;
	private Vector3 newPosition;
	
	public virtual void Start ()
	{
		theParent = transform.parent;
		theRenderer = renderer;
		
		layerMask = 1<<8 | 1<<10;
		
		// Inverted so the ray hits every layer except 8 and 10.
		layerMask = ~layerMask;
		
		if (Physics.Raycast(transform.position + new Vector3(0,0.1f,0), transform.TransformDirection(-Vector3.up), out hit, Mathf.Infinity, layerMask)) 
		{
			transform.position = hit.point + new Vector3(0,shadowOffset,0);
			theRenderer.enabled = true;			
		}
		
		Destroy(this);
	}
}
