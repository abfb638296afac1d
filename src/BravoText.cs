using UnityEngine;

/// <summary>
/// A text label: its text, its colour, and texts looked up by key.
/// </summary>
public class BravoText : UIControl
{
	public string text = "";
	public Color color = Color.white;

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
		transform.localScale = Vector3.one;
	}
}
