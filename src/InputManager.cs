using UnityEngine;

/// <summary>
/// Keeps the touches in progress and hands each one to the control it hits. Which control a touch
/// hits is found by the engine's ray: the host names it.
/// </summary>
public class InputManager
{
	public class TouchCollision
	{
		public Vector3 collPoint;
	}

	public static TouchCollision[] touchInfo = new TouchCollision[5];

	/// <summary>
	/// A finger put down and lifted on the control at the point. A control that is hidden,
	/// disabled or whose collider is off gets nothing.
	/// </summary>
	public static void Tap(UIControl _control, Vector3 _point)
	{
		if (_control == null || !_control.gameObject.activeInHierarchy || !_control.enabled || !_control.Enable)
			return;
		if (_control.collider == null || !_control.collider.enabled)
			return;

		TouchCollision info = new TouchCollision();
		info.collPoint = _point;
		touchInfo[0] = info;
		_control.touchesIds.Add(0);
		_control.OnTouchDown(info);
		_control.OnTouchUp(info);
		_control.touchesIds.Remove(0);
	}
}
