using UnityEngine;

/// <summary>
/// The changer effect played over the robot while its look changes. Its Animation holds the clips
/// CustomizerChangerIn and CustomizerChangerOut.
/// </summary>
public class CustomizerChangerEffects : MonoBehaviour
{
}
