using UnityEngine;

/// <summary>
/// The tutorial's question window; it waits hidden, and while it shows Escape does not pause.
/// </summary>
public class FirstAskWindow : MonoBehaviour
{
	public static FirstAskWindow Self = null;

	void Awake()
	{
		Self = this;
		gameObject.SetActive(false);
	}
}
