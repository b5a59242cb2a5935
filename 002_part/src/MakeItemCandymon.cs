using UnityEngine;

/// <summary>
/// A partner whose skill makes items: every few seconds (fewer the higher its level) it puts one in
/// the level ahead of the runner: power candy (skill 22), fever candy (26) or its own candy.
/// </summary>
public class MakeItemCandymon : Candymon
{
	float mElapsedTime;

	protected override void Update()
	{
		base.Update();
		mElapsedTime += Time.deltaTime;
		if (mElapsedTime < 10f - mPartner.SkillLevel * 0.5f)
			return;
		mElapsedTime = 0f;
		string item = mPartner.Skill.ID == 22 ? "power_item03" : mPartner.Skill.ID == 26 ? "fever_item02" : "skill_item_candymon01";
		LevelViewer.Self.MakeManaged(CCSys.Spawn(item, new Vector3(800f, Character.Self.GroundPosition + CCShape.Cell * 0.5f, 0f)));
	}
}
