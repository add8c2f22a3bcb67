// Stand-ins for the touch and joystick plug-ins: a tap event the host raises, and a joystick that keeps
// the axis it is fed.
using System;
using UnityEngine;

public class Gesture
{
	public Vector2 position;
	public bool IsInRect(Rect rect, bool guiRect = false) { return rect.Contains(position); }
}

public static class EasyTouch
{
	public static Action<Gesture> On_SimpleTap;
}

public class EasyJoystick : MonoBehaviour
{
	public bool visible = true;
	public Vector2 JoystickAxis;
	public void On_Manual(Vector2 movement) { JoystickAxis = movement; }
}
