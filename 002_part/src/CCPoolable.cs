using UnityEngine;

/// <summary>
/// Component of a pooled object. Its pool calls Init once when it makes the object, Spawn each time
/// it hands the object out and Unspawn each time it takes it back.
/// </summary>
public class CCPoolable : MonoBehaviour
{
	public CCSys.Pool pool;

	public virtual void Init()
	{
	}

	public virtual void Spawn()
	{
	}

	public virtual void Unspawn()
	{
	}
}
