/*
 * Popup that writes a given mail notice text into its Desc label and then shows itself through
 * PopupWindow.
 */
using UnityEngine;

public class MailNoticeWindow : PopupWindow
{
    public static MailNoticeWindow Self = null;
    UILabel mText;
    void Awake()
    {
        Self = this;
        mText = this.transform.FindChild("Desc").GetComponent<UILabel>();
    }
    public void Show(string text)
    {
        mText.text = text;
        base.Show();
    }
}
