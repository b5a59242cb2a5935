/*
 * Redeems a gift code. Get sends the typed code to the "code/use" server route, and
 * UseCodeCallFunc parses the JSON reply. When ret is "1000", each entry in data becomes a gift
 * that is credited to the user data and listed in a result popup. Any other ret shows the server's
 * msg in an error dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class SRGiftCodeWindow : PopupWindow 
{
	public static SRGiftCodeWindow Self = null;
	public int mIndex;
	public UIInput InputLabel; 
	
	void Awake()
	{
		Self = this;
		InputLabel = transform.FindChild("Input").GetComponent<UIInput>();
	}

	void Start () 
	{
		base.Start();
	}

	public override void Show()
	{
		base.Show();
	}
	
	public override void Hide()
	{
		base.Hide();
	}

	public void Get()
	{
		
		// An empty input shows a prompt dialog and sends nothing.
		if (InputLabel.text==string.Empty)
		{
			SysDlg_OK.Push("请输入礼物码", "错误", "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		LFServerManager.Instance.Send("code/use", SRUserData.Instance.UserDataId, UseCodeCallFunc, "code", InputLabel.text);
	}
	public void UseCodeCallFunc(string _text)
	{
		// A null reply is dropped silently, so the user sees no dialog.
		if (_text==null)
		{
			return;
		}
		JsonData jd = JsonMapper.ToObject(_text);
		if (jd["ret"].ToString()=="1000")
		{
			JsonData giftInfo = jd["data"];
			List<SRGiftClass> giftList = new List<SRGiftClass>();
			for (int i=0;i<giftInfo.Count;i++)
			{
				SRGiftClass gift = new SRGiftClass();
				// Each data entry must carry an int count and a type; a missing key throws while
				// parsing.
				gift.count = (int)giftInfo[i]["count"];
				gift.type = giftInfo[i]["type"].ToString();
				
				SRUserData.Instance.AddItem(gift);
				giftList.Add(gift);
			}
			string giftDesc = "您已经成功领取";
			for (int i=0;i<giftList.Count;i++)
			{
				SRGiftClass gift = giftList[i];
				// Each gift's desc is appended after the fixed prefix, followed by a period, so
				// two gifts produce prefix + descA. + descB.
				giftDesc = giftDesc +gift.desc +".";
			}
			SRGiftCodeResult.Self.Show(true,giftDesc);
		}else
		{
			SysDlg_OK.Push(jd["msg"].ToString(), "错误", "确定", null, 0, SysDlg.TimeoutAction.Yes);
		}
	}
  

	// Update is called once per frame
	void Update () 
	{
	
	}
}
