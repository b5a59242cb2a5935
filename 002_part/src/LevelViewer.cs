using UnityEngine;

public class LevelViewer : MonoBehaviour
{
	public static LevelViewer Self = null;

	void Awake()
	{
		Self = this;
	}

	public void MakeManaged(GameObject go)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void MakeUnmanaged(GameObject go)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
