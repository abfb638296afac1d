/// <summary>
/// Button that acts as soon as it is touched.
/// </summary>
public class SpriteBorderButton : UIControl
{
	public delegate void TouchHandler(InputManager.TouchCollision _collisionInfo);
	public event TouchHandler onTouch;

	public override void OnTouchDown(InputManager.TouchCollision _collisionInfo)
	{
		if (onTouch != null)
			onTouch(_collisionInfo);
	}
}
