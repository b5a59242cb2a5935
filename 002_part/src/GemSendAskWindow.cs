/*
 * Asks the player to confirm sending diamonds to a friend-board entry, then passes that entry's
 * uid to GemSendWindow and starts the shop's send-gem flow.
 */
using UnityEngine;

public class GemSendAskWindow : PopupWindow
{
    public static GemSendAskWindow Self = null;

    LBSlot mData;
    UILabel mText;
    void Awake()
    {
        Self = this;
        mZ = -40.0f;
    }
    protected override void Start()
    {
        mText = transform.FindChild("Name").GetComponent<UILabel>();

        base.Start();
    }
    public void Show(LBSlot data)
    {
        mData = data;
        // The name is cut through Helper.Substring with a limit of 9 before it goes into the
        // prompt.
        mText.text = string.Format("\"{0}\"님에게\n다이아몬드를 선물하시겠어요?\n선물 보내기의 경우 청약 철회가\n불가능해요. 카톡 친구는 카톡으로\n메시지가 보내져요.",
            Helper.Substring(mData.name, 9));

        base.Show();
    }
    void Send()
    {
        if (mData != null)
        {
            // The uid must parse as an int; an empty or non-numeric uid throws here.
            GemSendWindow.Self.SeletSuid = int.Parse(mData.uid);
            GemSendWindow.Self.Hide();
            OutGameManager.Instance.ShopSendGem();
        }
        Hide();
    }
}
