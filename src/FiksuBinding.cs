/*
 * Static registration and purchase event methods accept arguments but have empty bodies, so calls
 * have no effect.
 */
using UnityEngine;
public class FiksuBinding
{
	public FiksuBinding()
	{
	}
	
	public static void FiksuRegistrationEvent(string _userName = "")
	{
	}

	public static void FiksuPurchseEvent(double _price, string _currency, string _userName = "")
	{
	}
}
