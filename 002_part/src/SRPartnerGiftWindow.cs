using UnityEngine;

public class SRPartnerGiftWindow : PopupWindow 
{
	public static SRPartnerGiftWindow Self = null;
	
	void Awake()
	{
		Self = this;
	}
	// Use this for initialization
	void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void Reset()
	{
		SRGiftPartnerSlot.ResetAll();
	}
	
	/// <summary>
	/// Slots are refreshed before the window opens, so claim state reflects the partners owned at
	/// that moment.
	/// </summary>
	public void Show()
	{
		Reset();
		
		base.Show();
	}
}
