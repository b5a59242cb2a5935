/*
 * Confirmation popup for inviting a user as a game friend. Send sends an InviteFriendReq for that
 * user's Suid through NetReqWindow, whose OnInviteFriend handles the reply.
 */
using Protocol;
using UnityEngine;

public class InviteSendWindow : PopupWindow
{
    public static InviteSendWindow Self = null;

    void Awake()
    {
        Self = this;
        mZ = -40;
    }
    protected override void Start()
    {
        mText = transform.FindChild("Name").GetComponent<UILabel>();

        base.Start();
    }

    UserInfo_Lite mData;
    UILabel mText;
    public void Show(UserInfo_Lite data)
    {
        mData = data;

        // A hidden portrait replaces the nickname and portrait URL on mData; the shown name is cut
        // through Helper.Substring with a limit of 9.
        if (!Helper.IsShowPortrait(data.friendblocktype))
        {
            mData.Nickname = "비공개";
            mData.portrait_url = string.Empty;
        }
        mText.text = string.Format("\"{0}\"님과\n게임친구를 맺으시겠습니까?",
            Helper.Substring(mData.Nickname, 9));

        base.Show();
    }
    void Send()
    {
        NetReqWindow.Request(new InviteFriendReq() { InviteSuid = mData.Suid }, NetReqWindow.Self.OnInviteFriend, true);
        Hide();
    }
}
