/*
 * Shows a terms dialog that stays hidden until Show is called and lets the player confirm only
 * after ticking both boxes. Confirming stores 0 under the "ShowServiceAgreements" key, and Show
 * reads that key first, so the dialog is not shown again once agreed.
 */
using UnityEngine;

public class ServiceAgreements : MonoBehaviour 
{
    public static ServiceAgreements Self;
    private UICheckbox[] mCheckbox = null;
    private UIButton mOkBtn = null;
    private bool mIsAgreement = false;

    void Awake()
    {
        Self = this;
        mCheckbox = new UICheckbox[2];
        mCheckbox[0] = this.transform.FindChild("Checkbox1").GetComponent<UICheckbox>();
        mCheckbox[1] = this.transform.FindChild("Checkbox2").GetComponent<UICheckbox>();
        mOkBtn = this.transform.FindChild("OkBtn").GetComponent<UIButton>();
        mOkBtn.isEnabled = false;
        mCheckbox[0].isChecked = false;
        mCheckbox[1].isChecked = false;
        // Routes both checkboxes' messages to this object, where OnActivate re-checks the pair.
        mCheckbox[0].eventReceiver = gameObject;
        mCheckbox[1].eventReceiver = gameObject;
        // Hidden from the start; Show decides whether it appears.
        this.gameObject.SetActive(false);
    }

    void OnActivate()
    {
        if (mCheckbox[0].isChecked && mCheckbox[1].isChecked)
        {
            mOkBtn.isEnabled = true;
        }
        else
        {
            mOkBtn.isEnabled = false;
        }
    }

    void Url1()
    {
        Application.OpenURL("https://terms.example/policy/termsHtml.nx");
    }
    void Url2()
    {
        Application.OpenURL("https://terms.example/policy/agreementHtml.nx");
    }
    void Ok()
    {
        AHPlayerPrefs.SetInt("ShowServiceAgreements", 0);
        this.gameObject.SetActive(false);
        mIsAgreement = true;
    }

    public void Show()
    {
        // The default of 1 keeps the dialog showing until Ok has stored 0.
        if (AHPlayerPrefs.GetInt("ShowServiceAgreements", 1) == 0)
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (!mIsAgreement)
        {
            this.gameObject.SetActive(true);
        }
    }
}
