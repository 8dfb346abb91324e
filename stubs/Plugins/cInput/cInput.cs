// Stand-in for the cInput input-manager plug-in: named buttons and axes read from UnityEngine.Input through a fixed table.
// Buttons: "Attack" = mouse button 0, "Jump" = Space, "Roll" = Left Shift, "Interact" = E; each (and any other name) is also
// the Input button of the same name. Axes: "Mouse Look X"/"Mouse Look Y" = Input axes "Mouse X"/"Mouse Y"; any other axis
// ("Horizontal", "Vertical", "Joystick Look X", "Joystick Look Y") = the Input axis of the same name.
using UnityEngine;

public static class cInput
{
	static bool Held(string name)
	{
		switch (name)
		{
			case "Attack": return Input.GetMouseButton(0);
			case "Jump": return Input.GetKey(KeyCode.Space);
			case "Roll": return Input.GetKey(KeyCode.LeftShift);
			case "Interact": return Input.GetKey(KeyCode.E);
		}
		return false;
	}

	static bool Pressed(string name)
	{
		switch (name)
		{
			case "Attack": return Input.GetMouseButtonDown(0);
			case "Jump": return Input.GetKeyDown(KeyCode.Space);
			case "Roll": return Input.GetKeyDown(KeyCode.LeftShift);
			case "Interact": return Input.GetKeyDown(KeyCode.E);
		}
		return false;
	}

	public static bool GetButton(string name) => Held(name) || Input.GetButton(name);

	public static bool GetButtonDown(string name) => Pressed(name) || Input.GetButtonDown(name);

	public static float GetAxis(string name)
	{
		if (name == "Mouse Look X") name = "Mouse X";
		else if (name == "Mouse Look Y") name = "Mouse Y";
		return Mathf.Clamp(Input.GetAxis(name), -1f, 1f);
	}
}
