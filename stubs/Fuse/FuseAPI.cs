// Stand-in for the Fuse analytics service: keeps the session, events and levels it was sent.
using System.Collections;
using System.Collections.Generic;

/// <summary>One event as sent; paramName and paramValue are null unless the relational form was used.</summary>
public class FuseEvent
{
	public string name;
	public string paramName;
	public string paramValue;
	public Hashtable parameters;
}

public class FuseAPI
{
	public static string sessionKey;
	public static int sessionsStarted;
	public static List<FuseEvent> events = new List<FuseEvent>();
	public static List<int> levels = new List<int>();

	public static void StartSession(string _appKey)
	{
		sessionKey = _appKey;
		sessionsStarted++;
	}

	public static void RegisterEvent(string _name)
	{
		events.Add(new FuseEvent { name = _name });
	}

	public static void RegisterEvent(string _name, Hashtable _parameters)
	{
		events.Add(new FuseEvent { name = _name, parameters = _parameters });
	}

	/// <summary>The relational form: one parameter pair, with the variables kept as parameters.</summary>
	public static void RegisterEvent(string _name, string _paramName, string _paramValue, Hashtable _variables)
	{
		events.Add(new FuseEvent { name = _name, paramName = _paramName, paramValue = _paramValue, parameters = _variables });
	}

	public static void RegisterLevel(int _level)
	{
		levels.Add(_level);
	}

	public static void Reset()
	{
		sessionKey = null;
		sessionsStarted = 0;
		events.Clear();
		levels.Clear();
	}
}
