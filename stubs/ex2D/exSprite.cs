// Stand-in for the ex2D sprite library: exSprite, a sprite component with a tint color.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
}
