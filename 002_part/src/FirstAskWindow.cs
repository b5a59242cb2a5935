using UnityEngine;

public class FirstAskWindow : MonoBehaviour
{
	public static FirstAskWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
