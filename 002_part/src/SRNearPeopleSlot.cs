/*
 * Shows one stranger in a list where friend requests can be sent. Flush fills the row from the
 * m_index entry of SRAddSweetFriendWindow's stranger list, or hides it past the list's end.
 * FlushByData fills it from a given entry and shows the sent marker if that gameid already appears
 * in the user's friend list data. AddFriendButton posts "friend/add" with the stored id. A reply
 * with ret "1000" swaps the add button for the sent marker.
 */
using UnityEngine;
using System;
using LitJson;

public class SRNearPeopleSlot : MonoBehaviour {

	public int m_index;
	public UILabel mName;
	public UILabel mLevel;
	public UISprite mIcon;
	public GameObject mBut;
	public GameObject mButFun;
	string m_id;

	void Awake()
	{
		mName = transform.FindChild("Name").GetComponent<UILabel>();
		mLevel = transform.FindChild("Level").GetComponent<UILabel>();
		mIcon = transform.FindChild("Icon").GetComponent<UISprite>();
		mBut = transform.FindChild("Add").gameObject;
		mButFun = transform.FindChild("Sent").gameObject;
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void Flush()
	{
		if (m_index<SRAddSweetFriendWindow.Self.mStrangerSlotData.Count)
		{
			gameObject.SetActive(true);
			m_id = SRAddSweetFriendWindow.Self.mStrangerSlotData[m_index].gameid;
			mName.text = SRAddSweetFriendWindow.Self.mStrangerSlotData[m_index].name;
			// Flush shows the bare level, while FlushByData prefixes it with "lv:".
			mLevel.text = string.Empty+SRAddSweetFriendWindow.Self.mStrangerSlotData[m_index].lv;
			// The head icon sprite is named from headIcon; a headIcon of 3 gives "player_head_3".
			mIcon.spriteName = "player_head_"+SRAddSweetFriendWindow.Self.mStrangerSlotData[m_index].headIcon;
			mBut.SetActive(true);
			mButFun.SetActive(false);
		}else
		{
			gameObject.SetActive(false);
		}
	}
	public void FlushByData(StrangerSlot stranger)
	{
		gameObject.SetActive(true);
		m_id = stranger.gameid;
		mName.text = stranger.name;
		mLevel.text = "lv:"+ stranger.lv;
		mIcon.spriteName = "player_head_"+stranger.headIcon;
		bool hasSend = false;
		for (int i=0;i<SRUserData.Instance.mFirendLBData.Count;i++)
		{
			if (SRUserData.Instance.mFirendLBData[i].gameid==m_id)
			{
				hasSend = true;
				break;
			}
		}
		mBut.SetActive(true);
		mButFun.SetActive(false);
		if (hasSend)
		{
			mBut.SetActive(false);
			mButFun.SetActive(true);
		}
		
	}
	public void AddFriendButton()
	{
		// m_id stays null until Flush or FlushByData has filled the row.
		LFServerManager.Instance.Send("friend/add", SRUserData.Instance.UserDataId, SendAddFriendMsgCallBack, "gameId", m_id);
	}

	void SendAddFriendMsgCallBack(string _text)
	{
		Debug.Log("SendAddFriendMsgCallBack :" +_text);
		
		JsonData jd = JsonMapper.ToObject(_text);
		// Any other ret leaves both buttons unchanged.
		if (jd["ret"].ToString()=="1000")
		{
			mBut.SetActive(false);
			mButFun.SetActive(true);
		}
	}
}
