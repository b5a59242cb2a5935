using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools by prefab name (case ignored), kept across scenes until DestroyPools. Spawn hands
/// out a free object or makes a new one; with traceNewAllocations set, each object made by Spawn
/// is logged, as is each one a ReservePool call with trace set makes.
/// </summary>
public static class CCSys
{
	public class Pool
	{
		string mName;
		Object mPrefab;
		Transform mRoot;
		List<GameObject> mObjects = new List<GameObject>();
		List<GameObject> mFree = new List<GameObject>();

		public Pool(string name, Transform parent)
		{
			mName = name;
			mPrefab = CCResourceDB.Load(name);
			mRoot = new GameObject(name).transform;
			mRoot.parent = parent;
		}

		public int Count
		{
			get { return mObjects.Count; }
		}

		public void Make(bool trace)
		{
			GameObject go = (GameObject)Object.Instantiate(mPrefab);
			go.SetActive(false);
			go.transform.parent = mRoot;
			mObjects.Add(go);
			mFree.Add(go);
			mOwners[go] = this;
			foreach (CCPoolable poolable in go.GetComponents<CCPoolable>())
			{
				poolable.pool = this;
				poolable.Init();
			}
			if (trace)
				Debug.Log(string.Format("[CCSys] new {0} ({1})", mName, mObjects.Count));
		}

		public GameObject Spawn(Vector3 position)
		{
			if (mFree.Count == 0)
				Make(traceNewAllocations);
			GameObject go = mFree[mFree.Count - 1];
			mFree.RemoveAt(mFree.Count - 1);
			go.transform.position = position;
			go.SetActive(true);
			foreach (CCPoolable poolable in go.GetComponents<CCPoolable>())
			{
				poolable.pool = this;
				poolable.Spawn();
			}
			return go;
		}

		public void Unspawn(GameObject go)
		{
			if (mFree.Contains(go))
				return;
			foreach (CCPoolable poolable in go.GetComponents<CCPoolable>())
				poolable.Unspawn();
			go.SetActive(false);
			go.transform.parent = mRoot;
			mFree.Add(go);
		}

		public void Destroy()
		{
			foreach (GameObject go in mObjects)
			{
				mOwners.Remove(go);
				Object.Destroy(go);
			}
		}
	}

	public static bool traceNewAllocations;

	static GameObject mRoot;
	static Dictionary<string, Pool> mPools = new Dictionary<string, Pool>();
	static Dictionary<GameObject, Pool> mOwners = new Dictionary<GameObject, Pool>();

	static Pool GetPool(string name)
	{
		string key = name.ToLower();
		Pool pool;
		if (mRoot == null)
		{
			// The pools live under the root and are gone with it.
			mPools.Clear();
			mOwners.Clear();
			mRoot = new GameObject("CCSys");
			Object.DontDestroyOnLoad(mRoot);
		}
		if (!mPools.TryGetValue(key, out pool))
		{
			pool = new Pool(name, mRoot.transform);
			mPools[key] = pool;
		}
		return pool;
	}

	public static void ReservePool(string name, int count, bool trace)
	{
		Pool pool = GetPool(name);
		while (pool.Count < count)
			pool.Make(trace);
	}

	public static GameObject Spawn(string name, Vector3 position = default(Vector3))
	{
		return GetPool(name).Spawn(position);
	}

	/// <summary>
	/// Gives the object back to its pool; an object no pool made is destroyed.
	/// </summary>
	public static void Unspawn(GameObject go)
	{
		if (go == null)
			return;
		Pool pool;
		if (mOwners.TryGetValue(go, out pool))
			pool.Unspawn(go);
		else
			Object.Destroy(go);
	}

	public static void DestroyPools()
	{
		foreach (Pool pool in mPools.Values)
			pool.Destroy();
		mPools.Clear();
		if (mRoot != null)
			Object.Destroy(mRoot);
		mRoot = null;
	}
}
