using UnityEngine;

/// <summary>
/// Full-screen cover that takes the touches while a request to the server is out.
/// </summary>
public class LFCoverTouch : MonoBehaviour
{
	public static LFCoverTouch Instance = null;

	void Awake()
	{
		Instance = this;
	}

	public void End()
	{
		gameObject.SetActive(false);
	}
}
