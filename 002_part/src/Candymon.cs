using UnityEngine;

/// <summary>
/// The partner in the run: its model flies behind and above the runner and follows it.
/// </summary>
public class Candymon : MonoBehaviour
{
	protected Partner mPartner;

	public void SetData(Partner partner)
	{
		mPartner = partner;
		GameObject model = Helper.CreateCandymonModelFromInGame(partner.Data.ModelName);
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		transform.position = Character.Self.Transform.position + new Vector3(-70f, 90f, 0f);
	}

	protected virtual void Update()
	{
		Vector3 target = Character.Self.Transform.position + new Vector3(-70f, 90f, 0f);
		transform.position = Vector3.Lerp(transform.position, target, Mathf.Clamp01(Time.deltaTime * 6f));
	}
}
