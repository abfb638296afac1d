// Stand-in for Unity's runtime services (Debug, Time, Application, Resources, Input) and the
// yield instructions of coroutines.
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object _message) { Write(_message, LogType.Log); }
		public static void LogWarning(object _message) { Write(_message, LogType.Warning); }
		public static void LogError(object _message) { Write(_message, LogType.Error); }

		private static void Write(object _message, LogType _type)
		{
			string text = _message == null ? "Null" : _message.ToString();
			Console.WriteLine(_type == LogType.Log ? text : _type + ": " + text);
			Application.RaiseLog(text, _type);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public delegate void LogCallback(string _condition, string _stackTrace, LogType _type);
		public static event LogCallback logMessageReceived;

		/// <summary>The host sets the platform it plays as; the default is the editor.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;
		/// <summary>The host may set it; the default is a folder in the working directory.</summary>
		public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");

		public static bool isEditor
		{
			get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor; }
		}

		public static string loadedLevelName { get; private set; } = "";

		/// <summary>Only records the level: there are no scene files to load here.</summary>
		public static void LoadLevel(string _name) { loadedLevelName = _name; }

		internal static void RaiseLog(string _text, LogType _type)
		{
			if (logMessageReceived != null)
				logMessageReceived(_text, "", _type);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Text files under Resources/ beside the program load as TextAsset; anything else is null.</summary>
		public static Object Load(string _path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset { name = Path.GetFileName(_path), text = File.ReadAllText(file) };
		}
	}

	public static class Input
	{
		private static readonly bool[] buttons = new bool[3];

		public static bool GetMouseButton(int _button) { return buttons[_button]; }

		/// <summary>Not part of Unity: the host presses or releases a mouse button.</summary>
		public static void SetMouseButton(int _button, bool _down) { buttons[_button] = _down; }

		internal static void Reset() { Array.Clear(buttons, 0, buttons.Length); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }
}

namespace UnityEngine.Serialization
{
	/// <summary>The name an inspector field was saved under before it was renamed.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string _oldName) { }
	}
}
