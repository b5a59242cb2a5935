using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ground and water the level lays: pooled boxes on the runner's ground or water layer, their
/// top at the piece's y. Clear gives every piece back to its pool.
/// </summary>
public class GroundManager
{
	public static GroundManager Self;

	List<GameObject> mGrounds = new List<GameObject>();

	public GroundManager()
	{
		Self = this;
	}

	public GameObject Spawn(string name, Vector3 position, float width, int layer)
	{
		GameObject go = CCSys.Spawn(name, position);
		go.layer = layer;
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.size = new Vector3(width, position.y, 1f);
		box.center = new Vector3(width * 0.5f, -position.y * 0.5f, 0f);
		if (!mGrounds.Contains(go))
			mGrounds.Add(go);
		return go;
	}

	public void Clear()
	{
		foreach (GameObject go in mGrounds)
			CCSys.Unspawn(go);
		mGrounds.Clear();
	}
}
