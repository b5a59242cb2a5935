using UnityEngine;

/// <summary>
/// The partner in the run: its model flies behind and above the runner and follows it. Every
/// Interval seconds (shorter the higher its level) its skill acts: skills 2, 3 and 13 have it turn
/// the hurdles that reach it within two seconds into coins, into candies, or into coins thrown out.
/// </summary>
public class Candymon : MonoBehaviour
{
	static readonly Vector3 Offset = new Vector3(-70f, 90f, 0f);

	protected Partner mPartner;
	protected float mElapsedTime;
	HurdleUpgrader mUpgrader;

	protected float Interval
	{
		get { return 10f - mPartner.SkillLevel * 0.5f; }
	}

	public void SetData(Partner partner)
	{
		mPartner = partner;
		GameObject model = Helper.CreateCandymonModelFromInGame(partner.Data.ModelName);
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		transform.position = Character.Self.Transform.position + Offset;
		if (partner.Skill.ID == 2 || partner.Skill.ID == 3 || partner.Skill.ID == 13)
		{
			GameObject go = new GameObject("HurdleUpgrader");
			go.transform.parent = transform;
			mUpgrader = go.AddComponent<HurdleUpgrader>();
			mUpgrader.UseCoin = partner.Skill.ID != 3;
			mUpgrader.Drop = partner.Skill.ID == 13;
			mUpgrader.Active(false);
		}
	}

	protected virtual void Update()
	{
		transform.position = Vector3.Lerp(transform.position, Character.Self.Transform.position + Offset, Mathf.Clamp01(Time.deltaTime * 6f));
		mElapsedTime += Time.deltaTime;
		if (mUpgrader != null)
			mUpgrader.Active(mElapsedTime % Interval < 2f);
	}
}
