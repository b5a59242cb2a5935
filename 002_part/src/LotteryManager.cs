/*
 * A popup that shows lottery points against a fixed cost of 100 and lets the player draw once
 * enough are collected. Show refreshes the bar, label and button state, then wires the button.
 * Each draw spends 100 points from the local database, saves it and refreshes the panel.
 */
using UnityEngine;

public class LotteryManager : PopupWindow {

	//----------------------------------------------------
	static public LotteryManager Self = null;
	void Awake()
	{
		// Publishes the latest instance through the static Self.
		Self = this;

	}
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void Show ()
	{
		base.Show();
		refreshLotteryPanel();
		// Show runs both steps, so the button handler is assigned again on every open. Assigning
		// onClick replaces the earlier handler rather than adding another.
		initLotteryPanel();
		
	}
	protected void refreshLotteryPanel()
	{
		GameObject tpLabel  =  GameObject.Find("TopLayer/Anchor/lottery/progressLabel");
		int iNow =   SRUserData.Instance.mLotteryPoint;
		UILabel tpProgressLabel =  tpLabel.GetComponent<UILabel>();
		// For example, 40 points shows "(40/100)", sets the slider to 0.4 and disables the button.
		// Points above 100 push the slider value past 1.
		tpProgressLabel.text = "(" + iNow +"/100)";
		GameObject tpProgress = GameObject.Find("TopLayer/Anchor/lottery/ProgressBar");
		UISlider tpSlider= tpProgress.GetComponent<UISlider>();
		tpSlider.sliderValue = iNow/100.0f;
		GameObject tpLotteryButton = GameObject.Find("TopLayer/Anchor/lottery/lotteryButton");
		UIButton tpButton = tpLotteryButton.GetComponent<UIButton>();
		if(iNow < 100)
		{
			tpButton.isEnabled = false;
		}else{ 
			tpButton.isEnabled = true;
		}
	}
	
	protected void initLotteryPanel()
	{
		GameObject tpLotteryButton = GameObject.Find("TopLayer/Anchor/lottery/lotteryButton");
		UIButton tpButton = tpLotteryButton.GetComponent<UIButton>();
		UIEventListener.VoidDelegate tpLotteryButtonClickEvent = new UIEventListener.VoidDelegate(lotteryButtonCallBack);
		UIEventListener.Get(tpButton.gameObject).onClick = tpLotteryButtonClickEvent;     
		
	}	
	
	protected void lotteryButtonCallBack(GameObject obj)
	{
		FortuneAskWindow.Self.Pick ();
		// The cost is taken from the local database copy and saved before the panel is redrawn.
		NetModuleLocal.db.SetLotteryPoint(NetModuleLocal.db.mLotteryPointNifo.mLotteryPoint -100);
		NetModuleLocal.db.Save();
		refreshLotteryPanel();
		OutGameManager.Instance.LotteryAlert();
	}

	private void Hide()
	{
		base.Hide();

	}
	private void LotteryHelp()
	{
		ActivityLotteryDescWindow._self.Show();
	}

}
