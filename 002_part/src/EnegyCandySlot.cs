using UnityEngine;

public class EnegyCandySlot : MonoBehaviour
{
	public void SetData(int sid)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
