/*
 * Confirmation popup for declining a friend invitation, sending an AcceptFriendReq with Accept set
 * to 0 and then requesting the invitation list again.
 */
using UnityEngine;

public class InviteDeleteWindow : PopupWindow
{
    public static InviteDeleteWindow Self = null;
    void Awake()
    {
        Self = this;
    }
    protected override void Start()
    {
        mText = transform.FindChild("Name").GetComponent<UILabel>();

        base.Start();
    }

    InviteFriendInfo2 mData;
    UILabel mText;
    public void Show(InviteFriendInfo2 data)
    {
        mData = data;

        // Hidden profiles have their nickname and portrait URL replaced on mData, and that
        // nickname is what Send puts in the request.
        if (!Helper.IsShowPortrait(data.friendblocktype))
        {
            mData.Nickname = "비공개";
            mData.portrait_url = string.Empty;
        }

        mText.text = string.Format("\"{0}\"님의\n친구요청을 거절하시겠습니까?",
            mData.Nickname);

        Show();
    }

    void Send()
    {
        AcceptFriendReq req = new AcceptFriendReq();
        req.InviteNickname = mData.Nickname;
        req.InviteSuid = mData.Suid;
        req.Accept = (short)0;
        // Sent without a reply handler; the list refresh follows at once.
        NetConn.Request(req, null, null, false);
        NetReqWindow.Request(new InvitedFriendList2Req(), NetReqWindow.Self.OnInvitedFriendList);

        Hide();
    }
}
