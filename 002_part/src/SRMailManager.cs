/*
 * Mail popup with three tabs (sweet, friend and system mail), each backed by a list in SRUserData.
 * Show only sends the "mail/list" and "friend/list" requests. The mail reply loads the data,
 * resets each slot group, opens the sweet tab, updates the badges and shows the window if it is
 * inactive. Tabs switch by moving pages on or far off screen rather than deactivating them.
 * ResetAlertCount writes each tab's count into its badge on all three pages and the total into the
 * outer alert. Friend-accept and take-all actions send further requests and clear the matching
 * local list in their replies.
 */
using UnityEngine;
using LitJson;


public class SRMailManager : PopupWindow 
{
	public static SRMailManager Self = null;
	
	public GameObject mEmptyRoot;
	public GameObject SweetMailWindow;
	public GameObject FriendMailWindow;
	public GameObject SysMailWindow;
	public UILabel[] SweetAlerts;
	public UILabel[] FriendAlerts;
	public UILabel[] SysAlerts;
	
	/// <summary>
	/// Static, so the count of mail-list replies is shared across instances; it only increases.
	/// </summary>
	public static int connectedCount =0;
	void Awake()
	{
		Self = this;
		mEmptyRoot = transform.FindChild("Empty").gameObject;
		SweetMailWindow = transform.FindChild("SweetMailWindow").gameObject;
		FriendMailWindow = transform.FindChild("FriendMailWindow").gameObject;
		SysMailWindow = transform.FindChild("SysMailWindow").gameObject;
		// Each tab page carries the three tab buttons, each with its alert badge.
		GameObject[] pages = { SweetMailWindow, FriendMailWindow, SysMailWindow };
		// Index i of each badge array is the page that badge sits on, in the order sweet, friend,
		// system.
		SweetAlerts = new UILabel[3];
		FriendAlerts = new UILabel[3];
		SysAlerts = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			SweetAlerts[i] = pages[i].transform.FindChild("Sweet/alert/Label").GetComponent<UILabel>();
			FriendAlerts[i] = pages[i].transform.FindChild("Friend/alert/Label").GetComponent<UILabel>();
			SysAlerts[i] = pages[i].transform.FindChild("Sys/alert/Label").GetComponent<UILabel>();
		}
	} 
	
	void Start () 
	{		
		base.Start();
	}
	
	#region 显示/隐藏 
	
	public void ShowSweetMailWindow()
	{
		// The active page sits at y -13, and the others move to y -100000 so they stay active but
		// off screen. The empty marker follows the chosen tab's list count.
		SweetMailWindow.transform.localPosition = new Vector3(0,-13,0);
		FriendMailWindow.transform.localPosition = new Vector3(0,-100000,0);
		SysMailWindow.transform.localPosition = new Vector3(0,-100000,0);
		if (SRUserData.Instance.mSweetyMailData.Count==0)
		{
			mEmptyRoot.SetActive(true);
		}else
		{
			mEmptyRoot.SetActive(false);
		}
	}

	public void ShowFriendMailWindow()
	{	
		SweetMailWindow.transform.localPosition = new Vector3(0,-100000,0);
		FriendMailWindow.transform.localPosition = new Vector3(0,-13,0);
		SysMailWindow.transform.localPosition = new Vector3(0,-100000,0);
		if (SRUserData.Instance.mFriendMailData.Count==0)
		{
			mEmptyRoot.SetActive(true);
		}else
		{
			mEmptyRoot.SetActive(false);
		}
	}
	public void ShowSysMailWindow()
	{
		SweetMailWindow.transform.localPosition = new Vector3(0,-100000,0);
		FriendMailWindow.transform.localPosition = new Vector3(0,-100000,0);
		SysMailWindow.transform.localPosition = new Vector3(0,-13,0);
		if (SRUserData.Instance.mSystemMailData.Count==0)
		{
			mEmptyRoot.SetActive(true);
		}else
		{
			mEmptyRoot.SetActive(false);
		}
	}
	/// <summary>
	/// Asks the server for the mail and the friends; the window opens in GetMailDataCallFunc when
	/// the mail arrives.
	/// </summary>
	public override void Show()
	{
		LFServerManager.Instance.Send("mail/list", SRUserData.Instance.UserDataId, GetMailDataCallFunc);
		LFServerManager.Instance.Send("friend/list", SRUserData.Instance.UserDataId, GetFriendLBDataFinc);
	}

	#endregion 
	public void SetAlertCount()
	{

	}

	/// <summary>
	/// Updates the mail data and badges without resetting slots, switching tabs or opening the
	/// window.
	/// </summary>
	public void GetMailDataCallFunc2(string _text)
	{
		SRUserData.Instance.GetMailDataCallFunc(_text);
		ResetAlertCount();
	}
	public void ResetAlertCount()
	{
		int[] mailCounts = new int[3];
		int totalCount = 0;
		mailCounts[0]+=SRUserData.Instance.mSweetyMailData.Count;
		mailCounts[1]+=SRUserData.Instance.mFriendMailData.Count;
		mailCounts[2]+=SRUserData.Instance.mSystemMailData.Count;
		// For example, 2 sweet, 0 friend and 1 system gives a total of 3. The sweet badges read
		// "2", the friend badges are hidden and the system badges read "1" on all three pages.
		totalCount = mailCounts[0]+mailCounts[1]+mailCounts[2];
		OutGameManager.Instance.SetMailAlertCount(totalCount);
		for (int i = 0;i<3;i++)
		{
			// A zero count hides the badge's parent alert object instead of showing "0".
			if (mailCounts[0]!=0)
			{
				SweetAlerts[i].text = mailCounts[0].ToString();
				SweetAlerts[i].transform.parent.gameObject.SetActive(true);
			}else
			{
				SweetAlerts[i].transform.parent.gameObject.SetActive(false);
			}
			if (mailCounts[1]!=0)
			{
				FriendAlerts[i].text = mailCounts[1].ToString();
				FriendAlerts[i].transform.parent.gameObject.SetActive(true);
			}else
			{
				FriendAlerts[i].transform.parent.gameObject.SetActive(false);
			}
			if (mailCounts[2]!=0)
			{
				SysAlerts[i].text = mailCounts[2].ToString();
				SysAlerts[i].transform.parent.gameObject.SetActive(true);
			}else
			{
				SysAlerts[i].transform.parent.gameObject.SetActive(false);
			}
		}	
	}
	public void GetMailDataCallFunc(string _text)
	{
		connectedCount++;
		SRUserData.Instance.GetMailDataCallFunc(_text);
		MailSweetySlot.ResetAll();
		MailFriendSlot.ResetAll();
		MailSystemSlot.ResetAll();
		ShowSweetMailWindow();
		ResetAlertCount();
		// base.Show runs only while the object is inactive, so later mail replies refresh the open
		// window without reopening it.
		if (!gameObject.activeSelf)
		{
			base.Show();
		}
	}
	public void ReadAllFriengRequest()
	{
		LFServerManager.Instance.Send("friend/agreeall", SRUserData.Instance.UserDataId, AgreeAllFunc);
		LFServerManager.Instance.Send("friend/list", SRUserData.Instance.UserDataId, GetFriendLBDataFinc);
	}
	public void AgreeAllFunc(string _text)
	{
		// Clears the friend mail and redraws its slots whatever the reply contains.
		SRUserData.Instance.mFriendMailData.Clear();
		MailFriendSlot.ResetAll();
	}
	void GetFriendLBDataFinc(string _text)
	{
		SRUserData.Instance.GetFriendLBDataFinc(_text);
		OutGameManager.Instance.UpdateFriendList();
		ResetAlertCount();

	}

	// Update is called once per frame
	void Update () 
	{

	}
	
	void ReadAll()
	{
		// Sends the current local energy-candy count as phyCount.
		LFServerManager.Instance.Send("mail/takeall", SRUserData.Instance.UserDataId, ReceiveAllPhyFunc, "phyCount", NetModuleLocal.db.NumEnergyCandies.ToString());
	}
	
	void ReceiveAllPhyFunc(string _text)
	{
		// The sweet mail list is cleared before ret is checked. Energy is updated only on ret
		// "1000", from data.phyPower.phyCount, in both the local save and the account.
		SRUserData.Instance.mSweetyMailData.Clear();
		MailSweetySlot.ResetAll();
		JsonData jd = JsonMapper.ToObject(_text);
		if (jd["ret"].ToString()=="1000")
		{
			NetModuleLocal.db.NumEnergyCandies = (int)jd["data"]["phyPower"]["phyCount"];
			Account.Instance.SetEnergyCandy((int)jd["data"]["phyPower"]["phyCount"]);
			OutGameManager.Instance.SetLifeCount();
		}
	}
}
