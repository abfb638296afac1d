using UnityEngine;

/// <summary>
/// Progress bar: the fill is scaled along x to the share given.
/// </summary>
public class ExperienceBar : MonoBehaviour
{
	public Transform fill;

	public void SetPercentage(float _percentage)
	{
		fill.localScale = new Vector3(Mathf.Clamp01(_percentage), fill.localScale.y, fill.localScale.z);
	}
}
