using UnityEngine;

/// <summary>
/// A text label: its text, its colour, and texts looked up by key.
/// </summary>
public class BravoText : UIControl
{
	public string text = "";
	public Color color = Color.white;
	/// <summary>
	/// Longest text shown at full size; longer texts are scaled down to fit. 0 means no limit.
	/// </summary>
	public int maxCharacters;

	public void SetText(object _value)
	{
		text = _value.ToString();
	}

	public string GetText()
	{
		return text;
	}

	public void SetKey(string _key)
	{
		SetText(LocalizationManager.getInstance().GetText(_key));
	}

	public Color GetColor()
	{
		return color;
	}

	public void SetColor(Color _color)
	{
		color = _color;
	}

	public void UpdateScale()
	{
		float scale = 1;
		if (maxCharacters > 0 && text.Length > maxCharacters)
			scale = (float)maxCharacters / text.Length;
		transform.localScale = new Vector3(scale, scale, 1);
	}
}
