using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts by key, read from Resources/Localization (one KEY=text a line). A key with
/// no text comes back as it is.
/// </summary>
public class LocalizationManager
{
	private static LocalizationManager instance;
	private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	public static LocalizationManager getInstance()
	{
		if (instance == null)
			instance = new LocalizationManager();
		return instance;
	}

	private LocalizationManager()
	{
		TextAsset file = Resources.Load("Localization") as TextAsset;
		if (file == null)
		{
			Debug.LogError("Localization texts not found in Resources");
			return;
		}
		foreach (string line in file.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
				texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
		}
	}

	public string GetText(string _key)
	{
		string text;
		return texts.TryGetValue(_key, out text) ? text : _key;
	}

	public string GetText(string _key, string _token, string _value)
	{
		return GetText(_key).Replace(_token, _value);
	}
}
