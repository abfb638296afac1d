using UnityEngine;

/// <summary>
/// The robot in a run; a level-up armor sets how many collisions it survives.
/// </summary>
public class RunbotPlayer : MonoBehaviour
{
	public float maxnumberOfCollisionsLeft = 1;
}
