/*
 * Tip popup that sets its label text, slides in, and hides after a delay.
 */
using System.Collections;
using UnityEngine;

public class TheCountTipsWindow : PopupWindow
{    
    public UILabel mContent;
    public static TheCountTipsWindow Self = null;
	// Use this for initialization    
    void Start () 
    {
        base.Start();
	}

    void Awake()
    {
        Self = this;
        // The label must be a child named "mContent".
        mContent = transform.FindChild("mContent").GetComponent<UILabel>();
    }

    public void Show(string text, float deley = 0.5f)
    {
        mContent.text = text;
        this.Show();
        // Earlier AutoHide coroutines are not stopped, so a pending one from an earlier call still
        // hides the window when its own delay ends.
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
