/*
 * Base popup behaviour: each window slides in from the left and out to the right using two NGUI
 * TweenPosition components, which are built once by Start or Initialize. A shared dim background
 * (UITopBack) is placed just behind the window's z. Show, Show2 and ShowImmediate activate the
 * object, and Show and Show2 also cancel any pending slide-out. Hide plays the slide-out and
 * returns the background. The tween then calls HideTrue, which deactivates the object. IsShow
 * tracks the logical state, and subclasses read it.
 */
using System;
using UnityEngine;

/// <summary>
/// PopupWindow是弹出窗口的基础类,所有弹出窗口需要继承此类
/// </summary>
public class PopupWindow : MonoBehaviour
{
    /// <summary>
    /// 原始位置
    /// </summary>
	private Vector3 originalPos;

    /// <summary>
    /// Slides x from -1000 to 0 over 0.3 s, and the out tween slides from 0 to 1000. Show2 changes
    /// these paths, and Show() puts them back.
    /// </summary>
    TweenPosition mInTweenPosition;	//窗口进入
    TweenPosition mOutTweenPosition;    //窗口退出

    /// <summary>
    /// Show(), Show2 and Hide set and clear this at run time. Hide hands the background back and
    /// nulls the field, so the next Show() fetches a free one from UITopBackManager.
    /// </summary>
    public UITopBack mUITopBack;    //灰背景
    public bool IsShow;
    /// <summary>
    /// Used as the z of every tween point, and the background is placed at mZ + 0.5, for example
    /// -9.5 for the default -10.
    /// </summary>
    public float mZ = -10;

    /// <summary>
    /// 窗口初始化
    /// </summary>
    protected virtual void Start()
    {
        // If Initialize already ran, Start returns here and skips the HideTrue below, so that
        // window is not deactivated by Start.
        if (mInTweenPosition != null)
        {
            return;
        }
		mInTweenPosition = gameObject.AddComponent<TweenPosition>();
		mInTweenPosition.method = UITweener.Method.EaseIn;
		mInTweenPosition.from = new Vector3(-1000,0,mZ);
		mInTweenPosition.to = new Vector3(0,0,mZ);
		mInTweenPosition.duration = 0.3f;
		// Both tweens stay disabled until a Show or Hide rewinds and plays one.
		mInTweenPosition.enabled = false;

		mOutTweenPosition = gameObject.AddComponent<TweenPosition>();
		mOutTweenPosition.method = UITweener.Method.EaseOut;
		mOutTweenPosition.from = new Vector3(0,0,mZ);
		mOutTweenPosition.to = new Vector3(1000,0,mZ);
		mOutTweenPosition.duration = 0.3f;
		mOutTweenPosition.enabled = false;

        originalPos = transform.position;

        // Every window set up here starts inactive, and a Show call reactivates it.
        HideTrue();
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
	public virtual void Show(string soundName)
	{
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            // This overload only shows a background already assigned to mUITopBack, and only when
            // the window was inactive. It never asks UITopBackManager for one.
            if (mUITopBack != null)
            {
                mUITopBack.Show(mZ+0.5f);
            }
        }
		
		// Clearing the receiver stops an unfinished slide-out from calling HideTrue and
		// deactivating the window that is now being shown.
		mOutTweenPosition.eventReceiver = null;
		mOutTweenPosition.enabled = false;
		// Reset rewinds the tween so the slide always starts again from its from point.
		mInTweenPosition.Reset();
		mInTweenPosition.Play(true);

        if (soundName != String.Empty)
        {
            CCSound.Play(soundName);
        }

        IsShow = true;   
	}

    /// <summary>
    /// 显示窗口
    /// </summary>
    public virtual void Show()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        // A background already held is kept as it is and is not shown again.
        if (mUITopBack == null)
        {
            mUITopBack = UITopBackManager.Get();
            if (mUITopBack != null)
            {
                mUITopBack.Show(mZ + 0.5f);
            }
        }

        // Restores the default path, because Show2 may have left the tweens on its y = -104 path.
        mInTweenPosition.from = new Vector3(-1000, 0, mZ);
        mInTweenPosition.to = new Vector3(0, 0, mZ);

        mOutTweenPosition.from = new Vector3(0, 0, mZ);
        mOutTweenPosition.to = new Vector3(1000, 0, mZ);

        mOutTweenPosition.eventReceiver = null;
        mOutTweenPosition.enabled = false;
        mInTweenPosition.Reset();
        mInTweenPosition.Play(true);

        CCSound.Play("ui_pop");

        IsShow = true;
    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
	public virtual void Hide()
	{	
		// When the out tween finishes it calls HideTrue on this object, which does the real
		// deactivation.
		mOutTweenPosition.eventReceiver = gameObject;
		mOutTweenPosition.callWhenFinished = "HideTrue";
		mOutTweenPosition.Reset();
		mOutTweenPosition.Play(true);

        if (mUITopBack != null)
        {
            mUITopBack.Hide();
            mUITopBack = null;
        }

        IsShow = false;
	}

    /// <summary>
    /// 真实隐藏窗口
    /// </summary>
     public virtual void HideTrue()
     {
         gameObject.SetActive(false);
     }

    /// <summary>
    /// 立刻显示
    /// </summary>
    public virtual void ShowImmediate()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        Vector3 outPos = originalPos;
        // Scales the stored x by screen width over 800. For example, a 1600-pixel-wide screen
        // gives 2, so an x of 100 becomes 200.
        float bi = (float)Screen.width / (float)(800);
        outPos.x = bi * originalPos.x;
        outPos.y = originalPos.y;
        outPos.z = mZ;
        gameObject.transform.localPosition = outPos;
        // A slide-out still running from a Hide must not move the window or hide it.
        mOutTweenPosition.eventReceiver = null;
        mOutTweenPosition.enabled = false;
        CCSound.Play("ui_pop");

        IsShow = true;
    }

    /// <summary>
    /// 立刻隐藏
    /// </summary>
    public virtual void HideImmediate()
    {
        // Deactivates at once with no tween. It also returns the background the same way Hide
        // does.
        gameObject.SetActive(false);

        if (mUITopBack != null)
        {
            mUITopBack.Hide();
            mUITopBack = null;
        }

        IsShow = false;
    }

    /// <summary>
    /// Builds the same tweens as Start but does not hide the window. Calling it before Start makes
    /// Start's guard skip setup entirely.
    /// </summary>
    public void Initialize()
    {
        mInTweenPosition = gameObject.AddComponent<TweenPosition>();
        mInTweenPosition.method = UITweener.Method.EaseIn;
        mInTweenPosition.from = new Vector3(-1000, 0, mZ);
        mInTweenPosition.to = new Vector3(0, 0, mZ);
        mInTweenPosition.duration = 0.3f;
        mInTweenPosition.enabled = false;

        mOutTweenPosition = gameObject.AddComponent<TweenPosition>();
        mOutTweenPosition.method = UITweener.Method.EaseOut;
        mOutTweenPosition.from = new Vector3(0, 0, mZ);
        mOutTweenPosition.to = new Vector3(1000, 0, mZ);
        mOutTweenPosition.duration = 0.3f;
        mOutTweenPosition.enabled = false;

        originalPos = transform.position;
    }

    /// <summary>
    /// The background is fetched only when backflag is true and none is held.
    /// </summary>
    public virtual void Show2(bool backflag = false)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if(backflag && mUITopBack==null)
        {
            mUITopBack = UITopBackManager.Get();
            if (mUITopBack != null)
            {
                mUITopBack.Show(mZ + 0.5f);
            }
        }

        // Slides along y = -104 from x -1000 to -100, and Hide then leaves from -100 to 1000.
        // Show() later restores the default path.
        mInTweenPosition.from = new Vector3(-1000,-104, mZ);
        mInTweenPosition.to = new Vector3(-100, -104, mZ);

        mOutTweenPosition.from = new Vector3(-100, -104, mZ);
        mOutTweenPosition.to = new Vector3(1000, -104, mZ);

        mOutTweenPosition.eventReceiver = null;
        mOutTweenPosition.enabled = false;
        mInTweenPosition.Reset();
        mInTweenPosition.Play(true);

        CCSound.Play("ui_pop");

        IsShow = true;
    }

}
