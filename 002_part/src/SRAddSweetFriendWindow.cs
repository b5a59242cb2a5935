/*
 * Popup for finding new friends, with three layers of which one is shown at a time: a list of
 * nearby players, an id input box and a single search result. The nearby list is fetched from the
 * server when Show finds no cached data; the reply is parsed into mStrangerSlotData and drawn by
 * the 20 grid slots found in Awake. Searching sends the typed game id; a success reply fills the
 * result slot and switches to its layer.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class SRAddSweetFriendWindow : PopupWindow
{

	#region Public Member Variables --------------------------------------

	static public SRAddSweetFriendWindow Self = null;
    /// <summary>
    /// Cache of the last nearby-player reply; an empty cache makes Show fetch again.
    /// </summary>
    public List<StrangerSlot> mStrangerSlotData;
    public List<SRNearPeopleSlot> mNearPeopleSlots;
    private SRNearPeopleSlot m_SearchPeople;
    public GameObject SelectFriendWindow;
    public GameObject InputIdWindow;
    public GameObject AddFriendById;
    public UILabel MyIdLabel;
    public UIInput InputLabel;
	#endregion

    void Start()
    {
        base.Start();
    }

    /// <summary>
    /// A null reply still redraws the slots from the old cache. Otherwise the cache is cleared
    /// before the ret check, and the slots are redrawn only when ret is 1000.
    /// </summary>
    void GetNearPeopDataFinc(string _text)
    {
        if (_text == null)
        {
            FlushList();
            return;
        }
        mStrangerSlotData.Clear();
        Debug.Log("GetNearPeopDataFinc :" + _text);
        JsonData jd = JsonMapper.ToObject(_text);
        if (jd["ret"].ToString() == "1000")
        {
            JsonData data = jd["data"];
            for (int i = 0; i < data.Count; i++)
            {
                JsonData strangeData = data[i];
                StrangerSlot newData = new StrangerSlot();
                newData.uid = strangeData["userId"].ToString();
                newData.gameid = strangeData["gameId"].ToString();
                newData.name = strangeData["gameName"].ToString();
                // lv and headIcon are read with an int cast, so these fields must arrive as JSON
                // integers.
                newData.lv = (int)strangeData["gameLv"];
                newData.headIcon = (int)strangeData["headIcon"];
                mStrangerSlotData.Add(newData);
            }
            FlushList();
        }
    }

    #region Public Methods -----------------------------------------------

    void Awake()
	{
        Self = this;
        // The grid children must be named 0 to 19, and each slot is given its index i.
        for (int i = 0; i < 20; i++)
        {
            SRNearPeopleSlot slot = transform.FindChild("SelectFriendWindow/List/Grid/" + i).GetComponent<SRNearPeopleSlot>();
            slot.m_index = i;
            mNearPeopleSlots.Add(slot);
        }

        m_SearchPeople = transform.FindChild("AddFriendById/slot").GetComponent<SRNearPeopleSlot>();
        SelectFriendWindow = transform.FindChild("SelectFriendWindow").gameObject;
        InputIdWindow = transform.FindChild("InputIdWindow").gameObject;
        AddFriendById = transform.FindChild("AddFriendById").gameObject;
        MyIdLabel = transform.FindChild("MyIdLabel").GetComponent<UILabel>();
        InputLabel = transform.FindChild("InputIdWindow/InputLabel").GetComponent<UIInput>();
        // The player's own game id is shown once here, and the window opens on the nearby list.
        MyIdLabel.text = SRUserData.Instance.UserGameId;
        ShowSelectFriendLayer();
	}

	public override void  Show()
	{

        if (mStrangerSlotData == null)
        {
            mStrangerSlotData = new List<StrangerSlot>();
        }
        // Reopening reuses the cached list; only an empty cache triggers a new request, and its
        // reply arrives after the window is shown.
        if (mStrangerSlotData.Count == 0)
        {
            GetNearPeopData();
        }
        base.Show();
	}

    public void GetNearPeopData()
    {
        LFServerManager.Instance.Send("friend/near", SRUserData.Instance.UserDataId, GetNearPeopDataFinc);
    }

	public override void HideTrue()
	{
		base.HideTrue();
	}

    void Update()
    {
        
    }
    public void ShowAddFriendByIDLayer()
    {
        SelectFriendWindow.SetActive(false);
        InputIdWindow.SetActive(true);
        AddFriendById.SetActive(false);
    }

    public void ShowAddFriendLayer()
    {
        SelectFriendWindow.SetActive(false);
        InputIdWindow.SetActive(false);
        AddFriendById.SetActive(true);
    }


    public void ShowSelectFriendLayer()
    {
        SelectFriendWindow.SetActive(true);
        InputIdWindow.SetActive(false);
        AddFriendById.SetActive(false);
    }

    void FlushList()
    {
        for (int i = 0; i < mNearPeopleSlots.Count; i++)
        {
            mNearPeopleSlots[i].Flush();
        }
    }

    public void SearchButton()
    {
        // An empty id shows an error dialog and sends nothing.
        if(InputLabel.text == string.Empty)
        {
            SysDlg_OK.Push("id不能为空", "错误", "确定", null,0,SysDlg.TimeoutAction.Yes);
            return;
        }
        Debug.Log(InputLabel.text);
        LFServerManager.Instance.Send("friend/search", SRUserData.Instance.UserDataId, SearchCallFunc, "gameId", InputLabel.text);
    }
   
    void SearchCallFunc(string _text)
    {
        // A null reply, or a ret other than 1000, leaves the current layer as it is.
        if (_text == null)
        {
            return;
        }
        Debug.Log("SearchCallFunc :" + _text);
        JsonData jd = JsonMapper.ToObject(_text);
        if (jd["ret"].ToString() == "1000")
        {
            JsonData data = jd["data"];
            StrangerSlot newData = new StrangerSlot();
            newData.uid = data["userId"].ToString();
            newData.gameid = data["gameId"].ToString();
            newData.name = data["gameName"].ToString();
            newData.lv = (int)data["gameLv"];
            newData.headIcon = (int)data["headIcon"];
            m_SearchPeople.FlushByData(newData);
            ShowAddFriendLayer();
        }
    }

	#endregion
}
