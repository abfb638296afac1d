// Stand-in for the ex2D sprite library: exSpriteBorder, a bordered sprite component with a tint color.
using UnityEngine;

public class exSpriteBorder : MonoBehaviour
{
	public Color color = Color.white;
}
