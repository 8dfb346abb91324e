// Stand-in for the mobile on-screen Joystick script (with the game's added statics): a stick that follows a touch, or the
// held left mouse button, which starts inside its touchZone. position runs from -1 to 1 (radius pixels = full tilt), deadZone per axis.
// An object named "...Camera..." is the camera stick (cameraJoystick, movingCamera, ApplyingZoom = two touches in its zone);
// any other stick sets movingCharacter. touchZone left empty = left half of the screen for a left/movement stick, else right half.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public static bool attack, movingCamera, movingCharacter, ApplyingZoom;
	public static Joystick cameraJoystick;

	public Vector2 position;
	public int tapCount;
	public Vector2 deadZone;
	public int lastFingerId = -1;
	public Rect touchZone;
	public float radius = 100f;

	bool isCamera, mouseHeld;
	Vector2 center;
	float lastTapTime = -10f;

	void Awake()
	{
		isCamera = gameObject.name.Contains("Camera");
		if (isCamera) cameraJoystick = this;
	}

	void Start()
	{
		if (touchZone.width <= 0f)
		{
			bool left = !isCamera || gameObject.name.Contains("Left");
			touchZone = new Rect(left ? 0f : Screen.width / 2f, 0f, Screen.width / 2f, Screen.height);
		}
	}

	void Capture(Vector2 at)
	{
		center = at;
		tapCount = Time.time - lastTapTime < 0.3f ? tapCount + 1 : 1;
		lastTapTime = Time.time;
	}

	void Update()
	{
		Vector2? at = null;
		int inZone = 0;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			bool ends = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
			if (touchZone.Contains(t.position) && !ends) inZone++;
			if (lastFingerId == -1 && t.phase == TouchPhase.Began && touchZone.Contains(t.position)) { lastFingerId = t.fingerId; Capture(t.position); }
			if (t.fingerId == lastFingerId)
			{
				if (ends) lastFingerId = -1; else at = t.position;
			}
		}
		if (Input.touchCount == 0)
		{
			lastFingerId = -1;
			Vector2 m = Input.mousePosition;
			if (!mouseHeld && Input.GetMouseButtonDown(0) && touchZone.Contains(m)) { mouseHeld = true; Capture(m); }
			if (mouseHeld && !Input.GetMouseButton(0)) mouseHeld = false;
			if (mouseHeld) at = m;
		}
		position = Vector2.zero;
		if (at.HasValue)
		{
			Vector2 d = (at.Value - center) / radius;
			if (d.magnitude > 1f) d = d.normalized;
			position = new Vector2(Dead(d.x, deadZone.x), Dead(d.y, deadZone.y));
		}
		bool moving = at.HasValue && position != Vector2.zero;
		if (isCamera) { movingCamera = moving; ApplyingZoom = inZone >= 2; }
		else movingCharacter = moving;
	}

	static float Dead(float v, float dz)
	{
		float a = Mathf.Abs(v);
		return a <= dz ? 0f : Mathf.Sign(v) * (a - dz) / (1f - dz);
	}

	void OnDisable()
	{
		position = Vector2.zero; lastFingerId = -1; mouseHeld = false;
		if (isCamera) { movingCamera = false; ApplyingZoom = false; } else movingCharacter = false;
	}
}
