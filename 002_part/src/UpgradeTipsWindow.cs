/*
 * Character upgrade tips popup. SetCharacter loads the character's skill entry, replaces the
 * displayed model, sums the level-up costs and shows the window. onekeyfulllevel hides the window
 * and starts a payment. Its callback, doCharacterFull, asks the server to bring the character held
 * in mData to full level.
 */
using UnityEngine;
using Protocol;

public class UpgradeTipsWindow : PopupWindow {
	SysTable.CHARACTERSKILL mSkillData;
	SysTable.CHARACTER mData;
	GameObject mModel;
	UILabel mSkill2;
	UILabel mCostLabel;

	public static UpgradeTipsWindow Self = null;
	void Awake()
	{
		Self = this;
	}

	protected override void Start () {
		// These lookups use absolute paths, so the window must sit at
		// TopLayer/Anchor/UpgradeTipsWindow.
		mCostLabel = Helper.FindObject<UILabel>("TopLayer/Anchor/UpgradeTipsWindow/Cost");
		mSkill2 = Helper.FindObject<UILabel>("TopLayer/Anchor/UpgradeTipsWindow/skill1");

		mModel = GameObject.Find("TopLayer/Anchor/UpgradeTipsWindow/modelroot");
        base.Start();
		Hide();
	}

    public override void Show()
    {
        base.Show();
    }

	void Update (){
	}

    public override void Hide()
    {
        base.Hide();
    }
	
	public void SetCharacter(SysTable.CHARACTER data)
    {
		mSkillData = SysTable.Get <SysTable.CHARACTERSKILL>( data.CharacterSkill);
        Debug.Log(data.Name);
		int skillLv = 0;
		int totalCost = 0;

		if (mModel != null){
			// The first call destroys the modelroot object found in Start. Later calls destroy the
			// model made by the previous call.
			UnityEngine.Object.Destroy (mModel);
			mModel = null;
		}
		
		mModel = Helper.CreateCharacterModel (data.ModelName);
		
		if (mModel != null){
			mModel.transform.parent = transform;
			mModel.transform.localPosition = new Vector3(-158,-102,-1);
			mModel.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			tk2dSpineAnimation animationCom = mModel.GetComponent<tk2dSpineAnimation>();
			animationCom.animationName = "RUN";
			// Speed 0 holds the RUN animation on a single pose.
			animationCom.animationSpeed = 0.0f;
			animationCom.loop = true;
			animationCom.SetBindAnimatedPose(true);
			if (data.ID == 20){
				mModel.GetComponent<tk2dSpineSkeleton>().SetSkin ("Basic");
			}
		}

		// Sums entries 0 to 9 of C_upcostLv. For example, ten costs of 100 show "1000金币".
		for (int index = 0; index < 10 ; index++)
        {
            totalCost += mSkillData.C_upcostLv[index];
		}
		
		if (skillLv < 10)
        {
			mCostLabel.text = totalCost.ToString() + "金币";
            mSkill2.text = mSkillData.GetText(10);
		}
        else
        {
            mSkill2.text = StringTable.Get(748);
		}

		mData = data;
		Show ();
	}
	
	void onekeyfulllevel()
    {
		Hide ();
		SRPayManager.Instance.StartPay(SRPayManager.PayType.CharacterUp, SRPayManager.UseType.CharacterFull, doCharacterFull);
	}

	/// <summary>
	/// Uses mData from the last SetCharacter call.
	/// </summary>
	void doCharacterFull()
    {
		ATMLevelupCharacterReq req = new ATMLevelupCharacterReq();
		req.Sid = mData.ID;
		req.OneKeyFull1 = true;
		NetReqWindow.Request(req, NetReqWindow.Self.OnLevelUpCharacter);
	}
}
