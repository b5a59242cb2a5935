/*
 * Popup listing friends who can receive diamonds. Each Show resets the chosen recipient to -1 and
 * rebuilds GemSendSlot's shared data from SRUserData's friend leaderboard.
 */
using System.Collections.Generic;
using Protocol;

public class GemSendWindow : PopupWindow
{
    public static GemSendWindow Self = null;

    UIGrid mListRoot;
    public long SeletSuid = -1;

    void Awake()
    {
        Self = this;
    }

    protected override void Start()
    {
        mListRoot = transform.FindChild("List/UIGrid").GetComponent<UIGrid>();

        base.Start();
    }

    public override void Show()
    {
        base.Show();

        // -1 means no recipient; GemSendAskWindow writes the chosen uid here.
        SeletSuid = -1;

        GemSendSlot.ClearDatas();

        // With no friend list on the account the data stays empty.
        if (Account.Instance.Friends != null)
        {
            // The friends are the friend board's entries; those with an empty uid are left out.
            for (int i = 0; i < SRUserData.Instance.mFirendLBData.Count; ++i)
            {
                if (SRUserData.Instance.mFirendLBData[i].uid != string.Empty)
                {
                    GemSendSlot.AddInfo(SRUserData.Instance.mFirendLBData[i]);
                }
            }
        }
    }
}
