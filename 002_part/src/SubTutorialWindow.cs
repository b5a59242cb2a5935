using UnityEngine;
using Protocol;

public class SubTutorialWindow : PopupWindow
{
    UILabel mText;
    GameObject[] mTypes;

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
    public override void Hide()
    {
        base.Hide();
    }
    public override void HideTrue()
    {
        base.HideTrue();
    }
}
