using UnityEngine;

/// <summary>
/// Marks the panel that tells about the armor won in the reward box.
/// </summary>
public class ArmorInformer : MonoBehaviour
{
}
