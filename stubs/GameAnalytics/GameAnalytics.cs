// Stand-in for the GameAnalytics service: keeps the design events it was sent.
using System.Collections.Generic;

public class DesignEvent
{
	public string eventName;
	public float? value;
}

public class GameAnalytics
{
	public static List<DesignEvent> designEvents = new List<DesignEvent>();

	public static void NewDesignEvent(string _eventName, float? _value)
	{
		designEvents.Add(new DesignEvent { eventName = _eventName, value = _value });
	}

	public static void Reset()
	{
		designEvents.Clear();
	}
}
