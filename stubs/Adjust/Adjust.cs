// Stand-in for the Adjust attribution service: keeps the revenue it was sent.
using System.Collections.Generic;

public class RevenueEvent
{
	public double amount;
	public string eventToken;
}

public class Adjust
{
	public static List<RevenueEvent> revenues = new List<RevenueEvent>();

	public static void trackRevenue(double _amountInCents, string _eventToken, Dictionary<string, string> _parameters)
	{
		revenues.Add(new RevenueEvent { amount = _amountInCents, eventToken = _eventToken });
	}

	public static void Reset()
	{
		revenues.Clear();
	}
}
