/*
 * Exposes the device's region code, taken from the current culture, and the platform's internet
 * reachability state as static properties.
 */
using System;
using System.Globalization;

public static class NetInfo
{	
	public static string countryCode
	{
		get
		{
			string culture = CultureInfo.CurrentCulture.ToString();
			// LastIndexOf takes the final segment, so both zh-TW and zh-Hant-TW give TW; a name
			// with no dash, such as en, yields Unknown.
			int dashPos = culture.LastIndexOf('-');
			if (dashPos != -1)
			{
				return culture.Substring(dashPos+1);
			}
			else
			{
				return "Unknown";
			}
		}
	}
	
	public static bool notReachable
	{
		get { return UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable; }
	}
	
	public static bool reachableViaDataNet
	{
		get { return UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork; }
	}
	
	public static bool reachableViaLAN
	{
		get { return UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork; }
	}
}
