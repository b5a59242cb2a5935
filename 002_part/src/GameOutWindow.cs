/*
 * Confirmation window for leaving the game service. Its out buttons stay disabled for 60 seconds
 * after each Show while a label counts down. Out sends an unregister request and hides the window.
 * The reply handler clears local mail and friend data and shows a notice that returns to the title
 * gate. Self holds the latest instance so other code can call Show.
 */
using UnityEngine;

public class GameOutWindow : MonoBehaviour
{
    public static GameOutWindow Self = null;
    UIButton[] mOutBtn;    
    UILabel mCountText;    
    float mShowTime;

    void Awake()
    {
        Self = this;
        // GetComponents collects every UIButton on the OutBtn object; Update reads element 0, so
        // at least one must exist.
        mOutBtn = transform.FindChild("OutBtn").GetComponents<UIButton>();
        mCountText = transform.FindChild("CountText").GetComponent<UILabel>();

        OutBtnEnable(false);
    }
    public void OutBtnEnable(bool enable)
    {
        for (int i = 0; i < mOutBtn.Length; i++)
        {
            mOutBtn[i].isEnabled = enable;
        }
    }

    void Start()
    {
        Hide();
    }

    void Update()
    {
        float total = 60.0f;
        // Uses real time, so the countdown runs even when Time.timeScale is 0. Example: 12.7 s
        // after Show the label shows (int)47.3 = 47.
        float delta = Time.realtimeSinceStartup - mShowTime;

        if (!mOutBtn[0].isEnabled && Time.realtimeSinceStartup - mShowTime > total)
        {
            mCountText.gameObject.SetActive(false);
            OutBtnEnable(true);
        }
        else
        {
            mCountText.text = string.Format("{0}초 후에 활성화 됩니다.", (int)(total - delta));
        }
    }

    public void Show()
    {
        mShowTime = Time.realtimeSinceStartup;
        mCountText.gameObject.SetActive(true);
        mCountText.text = "60초 후에 활성화 됩니다.";
        transform.localPosition = new Vector3(0f, 0f, -80f);
        gameObject.SetActive(true);

        OutBtnEnable(false);
    }

    void Hide()
    {
        // Moved far off screen as well as deactivated.
        transform.localPosition = new Vector3(0, -10000, 0);
        gameObject.SetActive(false);

        OutBtnEnable(false);
    }

    void Out()
    {
        NetConn.Request(new UnregReq(), OnNetUnRegistered, false);
        Hide();
    }

    void OnNetUnRegistered(NFUN.ReqAndRes rar)
    {
        // On a failed request the helper takes over and no local data is cleared.
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
        {
            return;
        }
        Account.Instance.MailClear();
        Account.Instance.FriendClear();
        OkWindow.Self.Show("회원탈퇴가 완료되었어요.\n타이틀 화면으로 돌아갑니다.", -80.0f, OutGameManager.Instance.gameObject, "GoGate");
        Account.Instance.SelectWalkTagCharacter = null;
        AHPlayerPrefs.SetInt("ShowServiceAgreements", 1);
        if (TutorialHomeManager.Instance != null)
        {
            TutorialHomeManager.Instance.TutorialHomeManager_InitData();
        }
    }
}
