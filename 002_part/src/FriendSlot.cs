using UnityEngine;

public class FriendSlot : MonoBehaviour
{
	public static void ResetAll()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
