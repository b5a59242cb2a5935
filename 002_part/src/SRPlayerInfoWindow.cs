/*
 * A popup showing one leaderboard entry: name, level, id, score, coins, head icon, and models of
 * the entry's character and pet. Show must run before the first Update, because Update reads
 * mData. For the player's own entry, the name and head become editable and Hide saves a changed
 * name. For other entries, Deletefriends sends a friend/delete request. Its reply handler
 * refreshes the friend list on success.
 */
using UnityEngine;
using LitJson;

public class SRPlayerInfoWindow : PopupWindow {

    public static SRPlayerInfoWindow Self = null;

	public UILabel mNameLabel;
	public UILabel mLvLabel;
	public UILabel mIDLabel;
	public UILabel mScoresLabel;
    public UILabel mGoldLabel;
    public UIButton mNameBtn;
	public UISprite mHead;
    public GameObject mModelRoot;
    public GameObject mHeadBtn;
    public UIInput InputLabel;
    public UIButton Deletefriend;

	private LBSlot mData;

    void Awake()
    {
        Self = this;
        Transform t = transform;
        mNameLabel = t.FindChild("Name").GetComponent<UILabel>();
        mLvLabel = t.FindChild("Lv").GetComponent<UILabel>();
        mIDLabel = t.FindChild("ID").GetComponent<UILabel>();
        mScoresLabel = t.FindChild("Score").GetComponent<UILabel>();
        mGoldLabel = t.FindChild("Gold").GetComponent<UILabel>();
        mNameBtn = t.FindChild("NameBtn").GetComponent<UIButton>();
        mHead = t.FindChild("Head").GetComponent<UISprite>();
        mModelRoot = t.FindChild("ModelRoot").gameObject;
        mHeadBtn = t.FindChild("HeadBtn").gameObject;
        InputLabel = t.FindChild("Input").GetComponent<UIInput>();
        Deletefriend = t.FindChild("Delete").GetComponent<UIButton>();
    }

	// Use this for initialization
	new void Start () 
	{
        base.Start();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Running this every frame means a head chosen through SetHeadId appears at once.
		mHead.spriteName = "player_head_" + mData.headIcon;
	}
	
	public void Show( LBSlot _data )
	{
        for (int i = 0; i < mModelRoot.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable while this loop runs.
            Destroy(mModelRoot.transform.GetChild(i).gameObject);
        }

		mData = _data;
		
		mNameLabel.text = mData.name;
        InputLabel.text = mData.name;
		mLvLabel.text = mData.lv.ToString();
		mIDLabel.text = mData.gameid;
		mScoresLabel.text = mData.highscore.ToString();
        mGoldLabel.text = mData.highcoin.ToString();

        int roleid = mData.heroid;
        int petid = mData.candymonid;


        // For the player's own entry, the character and partner currently selected in Account
        // replace the leaderboard's stored ids.
        if (mData.gameid == SRUserData.Instance.UserGameId)
        {
            roleid = Account.Instance.SelectCharacter.Data.ID;
            petid = Account.Instance.SelectPartner.Data.ID;
        }
        SysTable.CHARACTER mCharacterData = SysTable.Get<SysTable.CHARACTER>(roleid);
        SysTable.PARTNER mParterData = SysTable.Get<SysTable.PARTNER>(petid);

        // The placeholder name is used when the table has no row. It is still passed to
        // CreateCharacterModel, and comparing against it skips the skin change below.
        string mModelName = "____________________";
        if (mCharacterData != null)
        {
            mModelName = mCharacterData.ModelName;
        }
        
        
        
        GameObject _player = Helper.CreateCharacterModel(mModelName);
        // Reparenting keeps the world scale, so the model's own local scale is saved first and
        // restored afterwards.
        Vector3 _playLocalScale = _player.transform.localScale;
        _player.transform.parent = mModelRoot.transform;
        _player.transform.localScale = _playLocalScale;
        _player.transform.localPosition = new Vector3(287, -20, -1);
        // Only role 20 with a real model gets the Basic skin.
        if (mModelName != "____________________" && roleid == 20)
        {
            _player.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
        }
        if (mParterData != null)
        {
            mModelName = mParterData.ModelName;
        }
        else
        {
            mModelName = "____________________";
        }

        GameObject _pet = Helper.CreateCandymonModel(mModelName);
        _playLocalScale = _pet.transform.localScale;
        _pet.transform.parent = mModelRoot.transform;
        _pet.transform.localScale = _playLocalScale;
        _pet.transform.localPosition = new Vector3(160, -20, -1);

        mNameLabel.gameObject.SetActive(true);
        mHeadBtn.SetActive(false);
        InputLabel.gameObject.SetActive(false);
        // A false worldf hides the delete button for this Show only, because the flag is set back
        // to true here.
        if (GameFriendSlot.worldf)
        {
            Deletefriend.gameObject.SetActive(true);
        }
        else
        {
            Deletefriend.gameObject.SetActive(false);
            GameFriendSlot.worldf = true;
        }
        mNameBtn.gameObject.SetActive(false);
        // For the player's own entry, the head button, the name input and the name button are
        // shown, and the delete button and name label are hidden. The head comes from SRUserData
        // instead of the leaderboard.
        if (mData.gameid == SRUserData.Instance.UserGameId)
        {
            mData.headIcon = SRUserData.Instance.UserHeadId;
            mHeadBtn.SetActive(true);
            InputLabel.gameObject.SetActive(true);
            mNameBtn.gameObject.SetActive(true);
            Deletefriend.gameObject.SetActive(false);
            mNameLabel.gameObject.SetActive(false);
        }

        base.Show();
	}

    public void SetHeadId(int _id)
    {
        mData.headIcon = _id;
    }

    public void SetHead()
    {
        SRUserHeadWindow.Self.Show( mData.headIcon );
    }

    public void Hide()
    {
        // The name is saved after the window closes. An invalid name does not keep it open.
        // Instead a dialog appears and the input is cleared.
        base.Hide();
        saveName();
    }

    public void saveName()
    {
        // Nothing happens if the name is unchanged. A name that Helper.checkName flags gives
        // message 1166. A blank name after trimming gives message 1167. Otherwise the nickname is
        // saved locally, sent to user/update and copied to Account, and both leaderboards are
        // fetched and redrawn.
        if (InputLabel.text != mData.name)
        {
            if (Helper.checkName(InputLabel.text))
            {
                SysDlg_OK.Push(StringTable.Get(1166), "错误", "确定", null, 0f, SysDlg.TimeoutAction.Yes);
                InputLabel.text = string.Empty;
                return;
            }
            else if (InputLabel.text.Trim().Length == 0)
            {
                SysDlg_OK.Push(StringTable.Get(1167), "错误", "确定", null, 0f, SysDlg.TimeoutAction.Yes);
                InputLabel.text = string.Empty;
                return;
            }
            else
            {
                NetModuleLocal.db.Nickname = InputLabel.text;
                NetModuleLocal.db.Save();
                LFServerManager.Instance.Send("user/update", SRUserData.Instance.UserDataId, null, "gameName", InputLabel.text);
                Account.Instance.MyInfo.Nickname = InputLabel.text;
                SRUserData.Instance.GetFriendLBDataFinc(null);
                SRUserData.Instance.GetWorldLBDataFinc(null);
                OutGameManager.Instance.UpdateFriendList();
                OutGameManager.Instance.UpdateWorldList();
            }
        }
    }

    private void GetFriendLBDataFinc(string _text)
    {
        // This stores the reply text in SRUserData first, then redraws the list from it.
        SRUserData.Instance.GetFriendLBDataFinc(_text);
        OutGameManager.Instance.UpdateFriendList();
    }

    public void GetWorldLBDataFinc(string _text)
    {
        SRUserData.Instance.GetWorldLBDataFinc(_text);
        OutGameManager.Instance.UpdateWorldList();
    }

    public void deletemfriend(string _text)
    {
        // An empty or null reply counts as a failed delete. Otherwise the JSON ret field must be
        // 1000, and any other code is shown with its msg.
        if (_text == null || _text.Length == 0)
        {
            SysDlg_OK.Push("删除失败", "错误", "确定", null, 0, SysDlg.TimeoutAction.Yes);
            return;
        }

        JsonData reply = JsonMapper.ToObject(_text);
        if ((int)reply["ret"] != 1000)
        {
            SysDlg_OK.Push(reply["msg"].ToString() + "(code:" + (int)reply["ret"] + ")", "错误", "确定", null, 0, SysDlg.TimeoutAction.Yes);
            return;
        }
        // Hide also runs saveName. The friend list is then fetched again, and the mail alert count
        // is reset.
        Hide();
        LFServerManager.Instance.Send("friend/list", SRUserData.Instance.UserDataId, GetFriendLBDataFinc);
        SRMailManager.Self.ResetAlertCount();
    }

    public void Deletefriends()
    {
        // The request carries the shown entry's uid. The list is redrawn now, and again through
        // deletemfriend after a successful reply.
        LFServerManager.Instance.Send("friend/delete", SRUserData.Instance.UserDataId, deletemfriend, "friendId", mData.uid);
        OutGameManager.Instance.UpdateFriendList();
    }


}
