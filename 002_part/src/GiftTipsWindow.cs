/*
 * Popup that shows a short message and hides itself after a delay, half a second unless the caller
 * gives another.
 */
using System.Collections;
using UnityEngine;

public class GiftTipsWindow : PopupWindow
{
    public UILabel mContent;

    public static GiftTipsWindow Self = null;
    void Start()
    {
        base.Start();
    }
    void Awake()
    {
        Self = this;
        mContent = transform.FindChild("Content").GetComponent<UILabel>();
    }
    public void Show(string text, float deley = 0.5f)
    {
        mContent.text = text;
        Show();

        // Each call starts its own timer, and whichever fires first hides the window.
        StartCoroutine(AutoHide(deley));
    }
    public override void Hide()
    {
        base.Hide();
    }

    IEnumerator AutoHide(float deley)
    {
        yield return new WaitForSeconds(deley);
        Hide();
    }
}
