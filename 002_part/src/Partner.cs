/// <summary>
/// Partner data, skill data and the account's level for one partner id.
/// </summary>
public class Partner
{
	SysTable.PARTNER mData;						//カンディーモンのデータ
	SysTable.PARTNERSKILL mSkill;				//カンディーモンのスキルデータ
	int mSkillLevel = 1;							//カンディーモンのレベル

 	/// <summary>
	/// データ
	/// </summary>
	public SysTable.PARTNER Data
	{
		get{return mData;}
		set{mData = value;}
	}
	/// <summary>
	/// スキルのデータ
	/// </summary>
	public SysTable.PARTNERSKILL Skill
	{
		get{return mSkill;}
		set{mSkill = value;}
	}
	/// <summary>
	/// スキルのレベル
	/// </summary>
	public int SkillLevel
	{
		get{return mSkillLevel;}
		set{mSkillLevel  = value;}
	}
	/// <summary>
	/// パートナーの設定
	/// </summary>
	public void SetPartner(int sid)
	{
		mData = SysTable.Get<SysTable.PARTNER>(sid);
		mSkill = SysTable.Get<SysTable.PARTNERSKILL>(mData.Skill);
		// The level comes from the account at set time and is not refreshed afterwards.
		mSkillLevel = Account.Instance.GetPartnerLv(sid);
	}
	
}
