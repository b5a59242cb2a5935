using UnityEngine;

/// <summary>
/// Model prefabs (characters, pets, silhouettes) by name, from Resources "Models/".
/// </summary>
public static class CCAssetReferenceSet
{
	public static Object GetAsset(string name)
	{
		return CCResourceDB.Load("Models/" + name);
	}
}
