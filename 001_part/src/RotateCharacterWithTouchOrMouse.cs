/*
 * Spins this object about the world Y axis when the user presses on it and drags sideways, either
 * with one touch or, when no touch is present, with the left mouse button. A press casts a ray up
 * to 50 units from the main camera through the masked layers. Dragging is armed only if the ray
 * hits this transform, and it stays armed until the next press.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateCharacterWithTouchOrMouse : MonoBehaviour
{
	public float rotationRate;

	private RaycastHit hit;

	public LayerMask layerMask;

	public bool tappedPlayer;

	public Vector2 deltaMousePositon;

	public Vector2 lastMousePositon;

	public RotateCharacterWithTouchOrMouse()
	{
		this.rotationRate = 1f;
	}

	public virtual void Start()
	{
		// The effective rate is six times the inspector value, so a value of 1 turns the object 6
		// degrees per pixel dragged.
		this.rotationRate *= 6f;
	}

	public virtual void Update()
	{
		if (Input.touchCount == 1)
		{
			// Only the press frame decides whether this object was touched. Later moves reuse that
			// result.
			if (Input.touches[0].phase == TouchPhase.Began)
			{
				this.tappedPlayer = false;
				Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
				if (Physics.Raycast(ray, out this.hit, (float)50, this.layerMask.value) && this.hit.transform == this.transform)
				{
					print("Hit Player [Touch]!");
					this.tappedPlayer = true;
				}
			}
			if (this.tappedPlayer && Input.touches[0].phase == TouchPhase.Moved)
			{
				this.transform.Rotate(0, Input.touches[0].deltaPosition.x * -this.rotationRate, 0, Space.World);
			}
		}
		// Updated every frame, even during touches, so the mouse delta always covers only the last
		// frame's movement.
		this.deltaMousePositon = (Vector2)(Input.mousePosition - (Vector3)this.lastMousePositon);
		this.lastMousePositon = Input.mousePosition;
		// The mouse path is skipped while any touch is down.
		if (Input.touchCount == 0)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.tappedPlayer = false;
				Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray2, out this.hit, (float)50, this.layerMask.value) && this.hit.transform == this.transform)
				{
					this.tappedPlayer = true;
				}
			}
			else if (this.tappedPlayer && Input.GetMouseButton(0))
			{
				// Rotates only on frames after the press, because the press frame itself takes the
				// branch above.
				this.transform.Rotate(0f, this.deltaMousePositon.x * -this.rotationRate, 0f, Space.World);
			}
		}
	}

	public virtual void Main()
	{
	}
}
