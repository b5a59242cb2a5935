using UnityEngine;

/// <summary>
/// A partner whose skill makes items: every Interval it puts one in the level ahead of the runner:
/// power candy (skill 22), fever candy (26) or its own candy.
/// </summary>
public class MakeItemCandymon : Candymon
{
	protected override void Update()
	{
		base.Update();
		if (mElapsedTime < Interval)
			return;
		mElapsedTime = 0f;
		string item = mPartner.Skill.ID == 22 ? "power_item03" : mPartner.Skill.ID == 26 ? "fever_item02" : "skill_item_candymon01";
		LevelViewer.Self.MakeManaged(CCSys.Spawn(item, new Vector3(800f, Character.Self.GroundPosition + CCShape.Cell * 0.5f, 0f)));
	}
}
