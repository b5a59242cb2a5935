/*
 * Short message popup that sizes its board to the text, slides in, and hides itself after a delay.
 * Hide runs an optional callback once before the normal slide-out.
 */
using UnityEngine;
using System.Collections;

public class SendOkWindow : PopupWindow
{
    UISprite mBoard;
    UILabel mTitle;
    public delegate void HideDelegate();
    HideDelegate mHideDelegate;
    public static SendOkWindow Self = null;

    void Awake()
    {
        Self = this;
    }

    protected override void Start()
    {
        mTitle = transform.FindChild("Title").GetComponent<UILabel>();
        mBoard = transform.FindChild("Board").GetComponent<UISprite>();
        base.Start();
    }

    public void Show(string text, float deley = 0.5f, HideDelegate hideDelegate = null)
    {
        mTitle.text = text;
        mHideDelegate = hideDelegate;

        // The board width is the label's relative width times the font size, plus 80. For example,
        // 5 × 20 = 100 gives a width of 180, and the height stays at 78.
        float scaleX = mTitle.relativeSize.x * mTitle.font.size;

        mBoard.transform.localScale = new Vector3(scaleX + 80, 78, 1);
        // Calls the base parameterless Show, which plays "ui_pop" and may attach a background.
        this.Show();
        // A new message starts its own delay; an earlier one's hide is dropped.
        StopAllCoroutines();
        StartCoroutine(AutoHide(deley));
    }

    /// <summary>
    /// The callback is cleared after one run, so a later Hide does not repeat it.
    /// </summary>
    public override void Hide()
    {
        if (mHideDelegate != null)
        {
            mHideDelegate();
        }
        mHideDelegate = null;
        base.Hide();
    }

    IEnumerator AutoHide(float deley)
    {
        yield return new WaitForSeconds(deley);
        Hide();
    }
}
