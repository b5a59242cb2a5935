/*
 * Popup, reachable through the static Self, that reports a gift-code result: success shows the
 * given text in the Content label, and failure shows the Fail child instead.
 */
using UnityEngine;

public class SRGiftCodeResult : PopupWindow
{
	#region Public Member Variables --------------------------------------

	static public SRGiftCodeResult Self = null;
    public GameObject mSuccessLabel;
    public GameObject mFailLabel;

    public UILabel mContentLabel;

	#endregion

	#region Public Methods -----------------------------------------------

	void Awake()
	{
        Self = this;
        mFailLabel = transform.FindChild("Fail").gameObject;
        mContentLabel = transform.FindChild("Content").GetComponent<UILabel>();
	}

	void Start()
	{
		base.Start();
	}

    void Update()
    {
        
    }

    /// <summary>
    /// One of the two children is shown and the other hidden before base.Show, so a reused popup
    /// never keeps the previous result's state.
    /// </summary>
    public void Show(bool issuccess, string content = "")
    {
        if (issuccess)
        {
            mFailLabel.SetActive(false);
            mContentLabel.gameObject.SetActive(true);
            mContentLabel.text = content;
        }
        else
        {
            mFailLabel.SetActive(true);
            mContentLabel.gameObject.SetActive(false);
        }
        base.Show();
    }

	public override void Hide()
	{
		base.Hide();
	}

	#endregion
}
