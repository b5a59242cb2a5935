using UnityEngine;

public class CoinSlot : MonoBehaviour
{
	public void SetData(int sid)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
