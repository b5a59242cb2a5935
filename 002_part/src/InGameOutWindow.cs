using UnityEngine;

public class InGameOutWindow : MonoBehaviour
{
	public static InGameOutWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
