/*
 * Shows a single mail. Show fills the title and content from the given MailDataSlot. For the first
 * reward only, it picks an icon and an "x" count from the reward's type code, then opens the
 * window. Hide credits every reward to the user data before closing. Self points to the last
 * awakened instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class SRMailContentWindow : PopupWindow 
{
	public static SRMailContentWindow Self = null;
	
	public UISprite mGiftSprite;
	public UILabel mLabel;

	UILabel mTitle;
	UILabel mContent;
	private MailDataSlot mData;
	static Dictionary<string,int> gs;
	
	// Use this for initialization
	
	void Awake()
	{
		Self = this; 
		mTitle = transform.FindChild("Title").GetComponent<UILabel>();
		mContent = transform.FindChild("Desc").GetComponent<UILabel>();
		mGiftSprite = transform.FindChild("Gift").GetComponent<UISprite>();
		mLabel = transform.FindChild("Gift/Count").GetComponent<UILabel>();
	} 
	void Start () 
	{
		base.Start();
	}
	void Update () 
	{
	}

	/// <summary>
	/// Everything is filled before base.Show, so the window opens with the mail already in place.
	/// </summary>
	public void Show(MailDataSlot _mail)
	{
		
		mData = _mail;
		mTitle.text = mData.title;
		mContent.text = mData.content;
		string spriteName = string.Empty;
		List<SRGiftClass> giftArray = mData.reward;
		
		// No reward, or a type not listed here, shows no sprite or count.
		mGiftSprite.spriteName = string.Empty;
		mLabel.text = string.Empty;
		if (giftArray.Count>0)
		{
			// Only the first reward is shown even when there are several, though Hide credits them
			// all. For example, type "002" with count 50 shows store_img_dia01 and "x50".
			switch (giftArray[0].type)
			{
			case "001"://金币
				spriteName="store_img_coin01";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "002"://钻石
				spriteName="store_img_dia01";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "003"://体力
				spriteName="store_img_energy01";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "010":
				spriteName="Mail_Physical";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "011":
				spriteName="Mail_Shield";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "012":
				spriteName="Mail_Exp";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "013":
				spriteName="Mail_Relay";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "014":
				spriteName="Mail_Soda";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			case "022":
				spriteName="Partner_Box";
				mLabel.text = "x"+giftArray[0].count.ToString();
				break;
			}
			if (spriteName.Length>0)
			{
				mGiftSprite.spriteName = spriteName;
			}
		}
		base.Show ();
	}

	
	/// <summary>
	/// Closing the window is what grants the rewards; they are emptied as they are credited, so a
	/// second close grants nothing.
	/// </summary>
	public void Hide()
	{

		// Needs Show to have run first, because mData is only set there.
		for (int i=0;i<mData.reward.Count;i++)
		{
			SRGiftClass gift = mData.reward[i];
			Debug.Log("++++++get mail gift index : "+i +" _gift.type : "+gift.type+" , _gift.count :" +gift.count);
			SRUserData.Instance.AddItem(gift);
		}
		mData.reward.Clear();
		base.Hide();
	}
}
