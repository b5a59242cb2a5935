/*
 * Toggles two sets of five upgrade badges in a shop, one for characters and one for partners, by
 * polling GameSystem.ShopShowFlag every frame. Value 1 recomputes both sets from inventory and
 * coin, 2 hides the character badges and 3 or 7 hide the partner badges; the hide methods also
 * clear the matching GameSystem.shopclose flag.
 */
using UnityEngine;

public class shopflag : MonoBehaviour {

	public static shopflag Instance;
	
	public  GameObject[] levelflag;
	public  GameObject[] levelflag1;
	
	SysTable.PARTNER mDatas;
	SysTable.PARTNERSKILL mSkillDatas;

	SysTable.CHARACTERSKILL mSkillData;
	public SysTable.CHARACTER mData;
	void Awake()
	{
		Instance = this;
		// Replaces any inspector-assigned arrays with children named levelflag/0 to levelflag/4
		// and levelflag1/0 to levelflag1/4.
		levelflag = new GameObject[5];
		levelflag1 = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			levelflag[i] = transform.FindChild("levelflag/" + i).gameObject;
			levelflag1[i] = transform.FindChild("levelflag1/" + i).gameObject;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameSystem.ShopShowFlag == 1)
		{
			levelupflag();
		}
		
		if(GameSystem.ShopShowFlag == 2)
		{
			HideFlag();
		}
		
		if(GameSystem.ShopShowFlag == 3 || GameSystem.ShopShowFlag == 7)
		{
			HideFlag1();
		}
	}
	
	public void HideFlag()
	{
		for(int i = 0; i < 5;i++)
		{
			levelflag[i].SetActive(false);
		}
		GameSystem.shopclose = false;
	}
	
	public void HideFlag1()
	{
		GameSystem.shopclose1 = false;
		for(int i = 0; i < 5;i++)
		{
			levelflag1[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Each loop stops at the first affordable item, so the counters are only 0 or 1.
	/// </summary>
	private void levelupflag()
	{
		int affordableCharacters = 0;
		int affordablePartners = 0;
		
		foreach(NetLocalDB.CharacterInfo info in NetModuleLocal.db.CharacterInven)
		{
			mData = SysTable.Get<SysTable.CHARACTER>(info.Sid);
			mSkillData = SysTable.Get<SysTable.CHARACTERSKILL>(mData.CharacterSkill);
			// Items at level 10 or above are skipped; otherwise the cost table is indexed by
			// current level, e.g. level 3 with cost 500 and 800 coins counts as affordable.
			if(info.Level < 10)
			{
				int cost = mSkillData.C_upcostLv[info.Level];
				if(cost <= Account.Instance.Coin)
				{
					affordableCharacters++;
					break;
				}
			}
		}
		
		foreach(NetLocalDB.CandymonInfo info in NetModuleLocal.db.CandymonInven)
		{
			mDatas = SysTable.Get<SysTable.PARTNER>(info.Sid);
			mSkillDatas = SysTable.Get<SysTable.PARTNERSKILL>(mDatas.Skill);
		
			
			if(info.Level < 10)
			{
				int cost1 = mSkillDatas.P_upcostLv[info.Level];
				if(cost1 <= Account.Instance.Coin)
				{
					affordablePartners++;
					break;
				}
			}
		}
		
		
		if(affordableCharacters == 0)
		{
			for(int i = 0; i < 5;i++)
			{
				levelflag[i].SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < 5;i++)
			{
				levelflag[i].SetActive(true);
			}
		}
		
		if(affordablePartners == 0)
		{
			for(int i = 0; i < 5;i++)
			{
				levelflag1[i].SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < 5;i++)
			{
				levelflag1[i].SetActive(true);
			}
		}
	}
}
