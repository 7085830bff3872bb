// Stand-in for the Control Freak touch-input plug-in: CFInput reads the engine's Input, and
// TouchController hands out named controls that only hold their screen rectangle. GunJS, the
// parameter type of BulletJS.Init, has no members.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput
{
	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		return Input.GetKeyUp(key);
	}
}

public class TouchController : MonoBehaviour
{
	readonly Dictionary<string, TouchControl> controls = new Dictionary<string, TouchControl>();

	public TouchControl GetStick(string name)
	{
		return Control(name);
	}

	public TouchControl GetZone(string name)
	{
		return Control(name);
	}

	TouchControl Control(string name)
	{
		if (!controls.ContainsKey(name))
			controls[name] = new TouchControl();
		return controls[name];
	}
}

public class TouchControl
{
	Rect rect;

	public Rect GetRect()
	{
		return rect;
	}

	public void SetRect(Rect r)
	{
		rect = r;
	}
}

public class GunJS : MonoBehaviour
{
}
