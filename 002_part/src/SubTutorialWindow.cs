using UnityEngine;
using Protocol;

public class SubTutorialWindow : PopupWindow
{
    UILabel mText;
    GameObject[] mTypes;

    public enum Type { Main, Character, MainItem, WalkTag, Candy }

    public static SubTutorialWindow Self = null;
    void Awake()
    {
        Self = this;

        Transform tf = transform;
        mText = tf.FindChild("Text").GetComponent<UILabel>();

        // Expects children Type0 to Type4, and all of them start hidden.
        mTypes = new GameObject[5];
        for (int index = 0; index < 5; index++)
        {
            mTypes[index] = tf.FindChild("Type" + index).gameObject;
            mTypes[index].gameObject.SetActive(false);
        }
    }

	// Use this for initialization
	protected override void Start () {
        base.Start();
	}
    // Each hint shows once: bit (1 << type) of tutorial_sub records it (64 and up are the
    // discount notices). A hint asked for while another is open waits for a later call.
    public void Show(int type)
    {
        int bit = 1 << type;
        if (IsShow || (Account.Instance.MyInfo.tutorial_sub & bit) != 0)
        {
            return;
        }
        Account.Instance.MyInfo.tutorial_sub |= bit;
        NetConn.Request(new TutorialSubReq() { tutorial_sub = Account.Instance.MyInfo.tutorial_sub });

        for (int index = 0; index < mTypes.Length; index++)
        {
            mTypes[index].SetActive(index == type);
        }
        Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
    public override void HideTrue()
    {
        base.HideTrue();
    }
}
