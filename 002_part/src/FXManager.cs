using UnityEngine;

public class FXManager : MonoBehaviour
{
	public static FXManager Instance = null;

	void Awake()
	{
		Instance = this;
	}

	public FX Play(string name, Vector3 position, bool loop)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
