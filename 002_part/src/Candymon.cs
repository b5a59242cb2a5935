using UnityEngine;

public class Candymon : MonoBehaviour
{
	public void SetData(Partner partner)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
