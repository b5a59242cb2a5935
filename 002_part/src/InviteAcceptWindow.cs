/*
 * Confirmation popup for accepting a friend invitation. Show fills the prompt with the inviter's
 * nickname, and Send sends the acceptance and asks for the refreshed invitation list.
 */
using UnityEngine;

public class InviteAcceptWindow : PopupWindow
{
    public static InviteAcceptWindow Self = null;
    void Awake()
    {
        Self = this;
    }
    protected override void Start()
    {
        mText = transform.FindChild("Name").GetComponent<UILabel>();

        base.Start();
    }

    public InviteFriendInfo2 mData;
    UILabel mText;
    public void Show(InviteFriendInfo2 data)
    {
        mData = data;

        // When the inviter's friendblocktype hides the portrait, the nickname and portrait URL on
        // mData are replaced, so Send then sends the replacement nickname.
        if (!Helper.IsShowPortrait(data.friendblocktype))
        {
            mData.Nickname = "비공개";
            mData.portrait_url = string.Empty;
        }
        mText.text = string.Format("{0} 님과\n친구를 맺으시겠어요?\n나의 닉네임과 사진이 친구에게\n공개됩니다.", mData.Nickname);

        Show();
    }
    void Send()
    {
        // 친구 수락
        AcceptFriendReq req = new AcceptFriendReq();
        req.InviteNickname = mData.Nickname;
        req.InviteSuid = mData.Suid;
        // 1 accepts; InviteDeleteWindow sends the same request with 0.
        req.Accept = (short)1;
        // No reply handler is given; the list refresh is requested right after.
        NetConn.Request(req, null, null, false);
        NetReqWindow.Request(new InvitedFriendList2Req(), NetReqWindow.Self.OnInvitedFriendList);

        Hide();
    }
}
