using UnityEngine;
using LitJson;

/// <summary>
/// Avatar picker popup; holds the pending choice until Enter commits it or Cancel drops it.
/// </summary>
public class SRUserHeadWindow : PopupWindow {
    public int m_SelHeadId ;
    //----------------------------------------------------
    static public SRUserHeadWindow Self = null;
    void Awake()
    {
        Self = this;
    }

    // Use this for initialization
    void Start () {
        base.Start();
    }

    //------------------------------------------------
    public void Show(int _Headid)
    {
        m_SelHeadId = _Headid;
        Show();
    }

    //--------------------------------------------------
    public void Enter()
    {
        Hide();
        // The choice is written to the local db and the server before the in-memory user data and
        // the open profile window are updated.
        NetModuleLocal.db.UserHeadId = m_SelHeadId;
        NetModuleLocal.db.Save();
        LFServerManager.Instance.Send("user/update", SRUserData.Instance.UserDataId, null, "headIcon", m_SelHeadId.ToString());
        SRUserData.Instance.UserHeadId = m_SelHeadId;
        SRPlayerInfoWindow.Self.SetHeadId(m_SelHeadId);
        SRUserData.Instance.GetFriendLBDataFinc(null);
        OutGameManager.Instance.UpdateFriendList();
        OutGameManager.Instance.UpdateWorldList();
    }

    //---------------------------------------------------
    public void Cancel()
    {
        Hide();
    }
    //---------------------------------------------------
    public void SelHead(int _Headid)
    {
        m_SelHeadId = _Headid;
    }
}
