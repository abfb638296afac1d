using UnityEngine;

/// <summary>
/// Button that posts a message to the player's Facebook feed; the message is set in code.
/// </summary>
public class FacebookPost : MonoBehaviour
{
	[HideInInspector] public string postMessageSetInCode;

	private SpriteButton button;

	void Awake()
	{
		button = GetComponent<SpriteButton>();
	}

	void OnEnable()
	{
		button.onTouchUp += Post;
	}

	void OnDisable()
	{
		button.onTouchUp -= Post;
	}

	void Post(InputManager.TouchCollision _collisionInfo)
	{
		FB.Feed(postMessageSetInCode);
	}
}
