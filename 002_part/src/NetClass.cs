using UnityEngine;

/// <summary>
/// One request to the game's HTTP server: its URL and the posted form, if any.
/// </summary>
public class NetClass
{
	public string port;
	public WWWForm form;
}
