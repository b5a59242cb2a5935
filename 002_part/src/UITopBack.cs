/*
 * Dim background placed behind popups. Show positions it at a given z, enables its collider and
 * plays its tween forward. Hide plays the tween backward and then calls HideTrue, which
 * deactivates it. Each instance registers itself with UITopBackManager.
 */
using UnityEngine;

public class UITopBack : MonoBehaviour
{
	UITweener mTweener;
	Collider mCollider;
	/// <summary>
	/// When set to false, the collider stays enabled for one Hide, while the fade-out plays. Hide
	/// then sets it back to true.
	/// </summary>
	public bool mColliderDisableImm = true;

    void Awake()
    {
        // The guard, shared with Initialize, means the tweener is fetched and the instance
        // registered only once.
        if (mCollider != null)
        {
            return;
        }
		mCollider = collider;
		mTweener = GetComponent<UITweener>();
		mTweener.enabled =false;
		UITopBackManager.Add(this);

        // It starts inactive, which is the state UITopBackManager.Get looks for when choosing a
        // free background.
        HideTrue();
	}
	
	public void Show(float z)
    {
        // Covers a Show call before Awake has run, for example on an object that was never active.
        if (mCollider == null)
        {
            Initialize();
        }

        gameObject.SetActive(true);
		mCollider.enabled = true;
		transform.localPosition = new Vector3 (0,0,z);
		// An empty callback name stops a pending HideTrue from a previous Hide from firing after
		// this Show.
		mTweener.callWhenFinished = string.Empty;
		mTweener.Play(true);
	}

	public void Hide()
    {
        if (mColliderDisableImm)
        {
            mCollider.enabled = false;
        }

        mColliderDisableImm = true;
		mTweener.callWhenFinished = "HideTrue";
		mTweener.Play(false);
	}

	public void HideTrue()
    {
		gameObject.SetActive(false);
	}

    void Initialize()
    {
        if (mCollider != null)
        {
            return;
        }
        mCollider = collider;
        mTweener = GetComponent<UITweener>();
        mTweener.enabled = false;
        UITopBackManager.Add(this);
    }
}
