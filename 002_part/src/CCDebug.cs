/*
 * Passes error messages straight to Unity's Debug.LogError.
 */
using UnityEngine;

public static class CCDebug
{
	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
