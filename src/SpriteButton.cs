/// <summary>
/// Button that acts when the finger is lifted.
/// </summary>
public class SpriteButton : UIControl
{
	public delegate void TouchHandler(InputManager.TouchCollision _collisionInfo);
	public event TouchHandler onTouchUp;

	public override void OnTouchUp(InputManager.TouchCollision _collisionInfo)
	{
		if (onTouchUp != null)
			onTouchUp(_collisionInfo);
	}
}
