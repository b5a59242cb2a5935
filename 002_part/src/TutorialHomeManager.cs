/*
 * Runs the home-screen tutorial as numbered steps from 0 to 21, with 22 meaning finished.
 * TutorialHomeManager_Start reads the saved step from player prefs and the step texts from a
 * downloadable table. It moves a resumed step onto one that can be replayed, then starts the
 * TutorialHomeManager_Step coroutine with it. Each step opens a game screen, shows a text popup or
 * puts the blinking arrow button over a marker. TutorialHomeManager_StepNext moves to the next
 * step and saves it; the first popup calls it when it closes, some steps call it themselves, and
 * outside code can call it. Skipping and finishing both store 22 and hand control back to
 * OutGameManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Protocol;

public class TutorialHomeManager : PopupWindow
{
	/// <summary>
	/// Cached by the Instance getter the first time the window is found.
	/// </summary>
	private static TutorialHomeManager _instance;
	
	[SerializeField]
	public TutorialHomePopup				homePopup01;
	
	[SerializeField]
	public TutorialHomePopup2				homePopup02;
	
	[SerializeField]
	public UISprite							backGround;	
	
	[SerializeField]
	public UIButton							button;
	
	[SerializeField]
	public UISprite							iconBox;	
	
	[SerializeField]
	public UIButton							skipButton;
	
	[SerializeField]
	public UISprite							skipSprite;
	
	[SerializeField]
	public GameObject						activeIndex1;	
	[SerializeField]
	public GameObject						activeIndex2;
	[SerializeField]
	public GameObject						activeIndex3;
	
	[SerializeField]
	public GameObject						activeIndex11;
	[SerializeField]
	public GameObject						activeIndex12;
	
	[SerializeField]
	public GameObject						activeIndex21;
	[SerializeField]
	public GameObject						activeIndex22;
	[SerializeField]
	public GameObject						activeIndex23;
	[SerializeField]
	public GameObject						activeIndex24;
	
	[SerializeField]
	public GameObject						activeIndex31;
	[SerializeField]
	public GameObject						activeIndex32;
	[SerializeField]
	public GameObject						activeIndex33;
	[SerializeField]
	public GameObject						activeIndex34;
	[SerializeField]
	public GameObject						activeIndex35;
	[SerializeField]
	public GameObject						activeIndex36;
	[SerializeField]
	public GameObject						activeIndex37;
	
	[SerializeField]
	public Camera							rootCamera;
	
	[SerializeField]
	public Camera							topCamera;
	
	[SerializeField]
	public Camera							listCamera;
	
	[HideInInspector]
	public Camera							currentCamera;

	/// <summary>
	/// Cleared while step 14 runs and set back to true at step 15.
	/// </summary>
	public static bool   btn = true;
	
	[HideInInspector]
	public bool 							tutorialFlag = false;
	
	[HideInInspector]
	public Dictionary<int, TutorialDataClass>				tutorialList;
	
	[HideInInspector]
	public int								tutorialIndexPrev;
	
	[HideInInspector]
	public int								tutorialIndex;
	
	[HideInInspector]
	public Vector3							originalPos;
	
    [HideInInspector]
	public TweenAlpha                   	tweenAlpha;
	
	[HideInInspector]
	public TweenAlpha                   	tweenAlpha1;
	
	
	[HideInInspector]
	public bool restartFlag = false;
	
	public static int mScale;
	
	
	/// <summary>
	/// Looks for TopLayer/Anchor/TutorialHomeWindow and caches its component. If the window child
	/// is absent it returns null, and the next call searches again.
	/// </summary>
	public static TutorialHomeManager Instance
	{
        get 
		{
			if (!_instance) 
			{
                GameObject obj = GameObject.Find("TopLayer");
                obj = obj.transform.FindChild("Anchor").gameObject;
				if(obj.transform.FindChild("TutorialHomeWindow") != null)
				{
					obj = obj.transform.FindChild("TutorialHomeWindow").gameObject;
					_instance = obj.GetComponent("TutorialHomeManager") as TutorialHomeManager;
				}
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		// The popups, the backdrop, the arrow, the skip sprite and the markers the arrow is put on
		// are this window's children.
		homePopup01 = transform.FindChild("homePopup01").GetComponent<TutorialHomePopup>();
		homePopup02 = transform.FindChild("homePopup02").GetComponent<TutorialHomePopup2>();
		backGround = transform.FindChild("backGround").GetComponent<UISprite>();
		button = transform.FindChild("button").GetComponent<UIButton>();
		iconBox = transform.FindChild("button/iconBox").GetComponent<UISprite>();
		skipSprite = transform.FindChild("skipButton/skipSprite").GetComponent<UISprite>();
		activeIndex2 = transform.FindChild("activeIndex2").gameObject;
		activeIndex3 = transform.FindChild("activeIndex3").gameObject;
		activeIndex11 = transform.FindChild("activeIndex11").gameObject;
		activeIndex12 = transform.FindChild("activeIndex12").gameObject;
		activeIndex21 = transform.FindChild("activeIndex21").gameObject;
		activeIndex22 = transform.FindChild("activeIndex22").gameObject;
		activeIndex23 = transform.FindChild("activeIndex23").gameObject;
		activeIndex24 = transform.FindChild("activeIndex24").gameObject;
		activeIndex31 = transform.FindChild("activeIndex31").gameObject;
		activeIndex32 = transform.FindChild("activeIndex32").gameObject;
		activeIndex33 = transform.FindChild("activeIndex33").gameObject;
		activeIndex34 = transform.FindChild("activeIndex34").gameObject;
	}
	
	protected override void Start()
	{
		base.Start();
		
		// The tween is built only once per component. The explicit from, to and style settings
		// replace the ones Begin set up.
		if (tweenAlpha == null)
		{
            tweenAlpha = TweenAlpha.Begin(iconBox.gameObject,0.0f, 1.0f);
			tweenAlpha.method = UITweener.Method.EaseIn;
			tweenAlpha.from = 0.0f;
            tweenAlpha.to = 1.0f;
            tweenAlpha.duration = 0.5f;
			tweenAlpha.style = UITweener.Style.Once;
            // With Style.Once the tween stops after one fade, and the finish handler turns it
            // around and plays it again, which makes the blink.
            tweenAlpha.onFinished = AlphaUpdateFinished;
		}
		
		if (tweenAlpha1 == null)
		{
            tweenAlpha1 = TweenAlpha.Begin(skipSprite.gameObject,0.0f, 1.0f);
			tweenAlpha1.method = UITweener.Method.EaseIn;
			tweenAlpha1.from = 0.0f;
            tweenAlpha1.to = 1.0f;
            tweenAlpha1.duration = 0.8f;
			tweenAlpha1.style = UITweener.Style.Once;
            tweenAlpha1.onFinished = AlphaUpdateFinished1;
		}
	}
	
	void Update()
	{
		
	}
	
	void OnDestroy() 
	{
	   	// Empties the shared step table when the window is destroyed.
	   	if (tutorialList != null)
		{
			tutorialList.Clear();
		}
	}
	
	public override void Show()
	{		
		base.Show();
	}
	 
	public override void Hide()
	{
		base.Hide();
	}
	
	public override void HideTrue()
	{
		base.HideTrue();
	}
	
	public override void ShowImmediate()
	{
		base.ShowImmediate();
	}
	
	public override void HideImmediate()
	{
		base.HideImmediate();
	}

	public void TutorialHomeManager_Load()
	{
		// With no saved value the tutorial starts at step 0.
		tutorialIndex = AHPlayerPrefs.GetInt("Tutorial_Index", 0);
	}
	
	public void TutorialHomeManager_Save()
	{	
		AHPlayerPrefs.SetInt("Tutorial_Index", tutorialIndex);
	} 
	
	public void TutorialHomeManager_DataLoad()
	{ 
		if (tutorialList == null)
		{
			// Built on the first load only. Later loads reuse the dictionary unless the level
			// tutorial check below replaces it.
			tutorialList = new Dictionary<int, TutorialDataClass>(50);
		}
		// A level tutorial rebuilds the dictionary from scratch. Otherwise a reload writes over
		// the old entries by id.
		if(GameSystem.leveltutorial == 2 || GameSystem.leveltutorial == 3)
		{
			tutorialList = new Dictionary<int, TutorialDataClass>(50);
		}
		
        TextAsset textAsset = DownloadableAssets.Get<TextAsset>("Tables/TutorialHome");
		if(textAsset == null)
		{
			return;
		}
		
		// The asset's bytes are read into a single string and then split into lines.
		MemoryStream stream = new MemoryStream(textAsset.bytes);
		StreamReader sr1 = new StreamReader(stream);
		string dataTxt = sr1.ReadToEnd();
		
		using (StringReader strReader = new StringReader(dataTxt))
		{
			while(true)
			{
				string line = strReader.ReadLine();
				if (line == null)
					break;

				if(line.Length == 0)
					continue;
				
				//주석을 구별
				if (line.IndexOf("//") >= 0)
					continue;

				string[] data = line.Split('|');

				// A line that does not split into exactly four fields stops the load. Entries read
				// before it stay in the table.
				if(data.Length != 4)
				{
					return;
				}
				
				TutorialDataClass sData = new TutorialDataClass();
					
				// int.Parse throws FormatException if the id or type field is not a number.
				sData.id = int.Parse(data[0]);
				sData.scriptType = int.Parse(data[1]);
				sData.scriptString = data[2];
				
				// An id that appears twice keeps the text from the later line.
				tutorialList[sData.id] = sData;
			}
		}
	}
	
	public void TutorialHomeManager_InitData()
	{
		tutorialIndex = 0;
		
		AHPlayerPrefs.SetInt("Tutorial_Index", tutorialIndex);
	}
	
	public void TutorialHomeManager_Show()
	{
		// If the window is already active nothing changes, so calling it again does not reset the
		// button.
		if (gameObject.activeSelf)
		{
			return;
		}
		Debug.Log("++++++++show++++++++");
		ShowImmediate();
		backGround.gameObject.SetActive(false);
		
		// The arrow button is shown at once only for level tutorials 2 and 3; otherwise the steps
		// turn it on themselves.
		if(GameSystem.leveltutorial == 2 || GameSystem.leveltutorial == 3)
		{
			button.gameObject.SetActive(true);
		}
		else
			button.gameObject.SetActive(false);
		
		iconBox.gameObject.SetActive(true);				
	}
	
	
	
	public void TutorialHomeManager_Hide()
	{
		// HideImmediate is called only when the window is active.
		if (!gameObject.activeSelf)
		{
			return;
		}
		HideImmediate();
	}						
	
	public void TutorialHomeManager_Start()
	{
		Debug.Log("start tutorial");
		
		// 인매니악 모드 유저(레벨이 4부터인 유저)는 튜토리얼 마지막인 22번 호출 함.
		if (Account.Instance.Level > 3) //인매니악 모드 유저
		{
			tutorialIndex = 22;
			TutorialHomeManager_Save();
			return;
		}
		
		Debug.Log("+++++++++++++++1111+++++++++++++++++");
		
		// The window is hidden before loading, so a start that returns early leaves it hidden.
		TutorialHomeManager_Hide();
		
		// 만약을 대비해서 tutorialIndex와 tutorialList를 초기화 한다
		TutorialHomeManager_Load();
		TutorialHomeManager_DataLoad();
				
		Debug.Log(tutorialIndex);
		
		if (tutorialList == null)
		{
			return;
		}
					
		Debug.Log("+++++++++++++++2222+++++++++++++++++");
		
		// A saved step at or past the table size means the tutorial is done. For example, a saved
		// 22 with a 22-line table clears the table and returns without showing anything.
		if (tutorialIndex >= tutorialList.Count)
		{
			if (tutorialList != null)
			{
				tutorialList.Clear();
			}
			return;
		}
		
		Debug.Log("+++++++++++++++3333+++++++++++++++++");
		
		// Resume points that cannot be replayed are moved forward. A saved 16 or 17 becomes 18,
		// which falls into the last branch of TutorialHomeManager_Step and shows the closing
		// popup. A saved 19 or 20 becomes 21.
		if(tutorialIndex == 16 || tutorialIndex == 17)
		{
			tutorialIndex = 18;
		}
		
		if(tutorialIndex == 19 || tutorialIndex == 20)
		{
			tutorialIndex = 21;
		}
		
		TutorialHomeManager_Show();
		
		tutorialFlag = true;
		
		restartFlag = true;
		
		
		AlphaStart();
		AlphaStart1();
		
		// These overrides come after the remap and after the window is shown. If both apply, the
		// level tutorial index wins over the Guide reset.
		if (GameSystem.Guide)
		{
			tutorialIndex = 0;
		}
		
		if(GameSystem.leveltutorial == 2)
		{
			tutorialIndex = 4;
		}
		
		if(GameSystem.leveltutorial == 3)
		{
			tutorialIndex = 12;
		}
		
		// The coroutine is started by name, and its index argument is boxed as object.
		StartCoroutine("TutorialHomeManager_Step",tutorialIndex);
	}
	
	/// <summary>
	/// Runs one step. Most steps stop here and wait for a popup or a button to call StepNext. Steps
	/// 2, 10 and 17 advance on their own.
	/// </summary>
	public IEnumerator TutorialHomeManager_Step(int index)
	{
		int nindex = index;
		
		// This runs only on the first step after TutorialHomeManager_Start. It reopens the screens
		// that the resumed step expects to be open. Steps 8 and 9 need the upgrade popup, and step
		// 15 needs the shop, on top of the play menu.
		if (restartFlag)
		{	
			restartFlag = false;
			
			if (index == 7 || index == 8 || index == 9 || index == 10 || index == 14 || index == 15)
			{ 
				backGround.gameObject.SetActive(true);
				
				OutGameManager.Instance.ShowPlayMenu();
				
				// The step waits frame by frame until the UI camera accepts input again, taken
				// here as the sign that the menu transition has ended.
				while(OutGameManager.Instance.UICamera.eventReceiverMask == 0)
				{
					yield return null;
				}
				
			}
			
			if(index == 8 || index == 9)
			{
				OutGameManager.Instance.CandyPowerUpgradePopup();
			}
			
			if (index == 15)
			{
				OutGameManager.Instance.GoCandymonShop();
			}
			
			// Step 21 keeps the flag set, so the next step started will still take this rebuild
			// path.
			if (index == 21) 
			{
				restartFlag = true;
			}
		}
				
		// The window is moved back to the origin in x and y and keeps its depth.
		transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
		
		if (nindex == -1)
		{
			yield return new WaitForSeconds(0.1f);
			
			TutorialScriptCheck(nindex + 1, null);	
		}
		
		else if (nindex == 0)
		{
			button.gameObject.SetActive(false);
			
			backGround.gameObject.SetActive(false);
			
			// The arrow and the backdrop stay hidden until the UI camera takes input. Then the
			// arrow goes over activeIndex2.
			while(OutGameManager.Instance.UICamera.eventReceiverMask == 0)
			{
				yield return null;
			}
			
			button.gameObject.SetActive(true);
			
			backGround.gameObject.SetActive(true);
						
			// A nonzero ypos flips the arrow. With mScale still unset, a marker at (100, 200) puts
			// the arrow at (80, 260).
			BoxCoordinateCalculation(activeIndex2.transform, activeIndex3.transform.FindChild("Background"), rootCamera,-60.0f, 0.0f);
		}
		
		else if (nindex == 1)
		{
			OutGameManager.Instance.ShowLottery();
			// Once this step has run, mScale is 2 and BoxCoordinateCalculation offsets the flipped
			// arrow by +10 instead of -20, on a replay too.
			mScale=2;
			// mScale is set just before this call, so the flipped arrow goes to the marker's x
			// plus 10 and its y minus 60.
			BoxCoordinateCalculation(activeIndex3.transform, activeIndex3.transform.FindChild("Background"), rootCamera, 60.0f, 0.0f);
		}
		
		else if (nindex == 2)
		{
			// Gacha 시작.
			NewLotteryWindow.Self.startRun();
			
			ATMSdk.Instance.onEvent("click_startgame_btn");
			button.gameObject.SetActive(false);
			
			backGround.gameObject.SetActive(false);
			
			// Step 2 starts the lottery run and moves straight on to step 3 without waiting for
			// input.
			TutorialHomeManager_StepNext();
		}
		
		else if (nindex == 3)
		{
			// Step 3 only hides the window. Step 4 starts when something outside calls
			// TutorialHomeManager_StepNext.
			TutorialHomeManager_Hide();
		}
		
		else if (nindex == 4)
		{
			yield return new WaitForSeconds(0.1f);
			
			// Steps 4 and 12 show their own table text after a short delay. Closing that popup
			// moves the tutorial to the next step.
			TutorialScriptCheck(nindex, null);	
		}
		
		else if (nindex == 5)
		{	
			backGround.gameObject.SetActive(true);
			button.gameObject.SetActive(true);
			
			BoxCoordinateCalculation(activeIndex11.transform, activeIndex11.transform.FindChild("Background"), rootCamera, 0.0f, 0.0f);
		}
		
		else if (nindex == 6)
		{			
			OutGameManager.Instance.ShowPlayMenu();
			
			button.gameObject.SetActive(false);
			
			backGround.gameObject.SetActive(false);
			
			while(OutGameManager.Instance.UICamera.eventReceiverMask == 0)
			{
				yield return null;
			}
			
			button.gameObject.SetActive(true);
			
			backGround.gameObject.SetActive(true);
			
			float ypos = activeIndex22.transform.position.y;
			
			BoxCoordinateCalculation(activeIndex21.transform, activeIndex21.transform.FindChild("Background"), rootCamera, 0.0f, 0.0f);
		}
		
		else if (nindex == 7)
		{
			OutGameManager.Instance.CandyPowerUpgradePopup();
			
			yield return new WaitForSeconds(0.2f);
			
			TutorialScriptCheck(nindex, null);
			
			button.gameObject.SetActive(true);
						
			backGround.gameObject.SetActive(true);
			
			// The upgrade popup is rendered by the top camera, so that camera is recorded with the
			// marker.
			BoxCoordinateCalculation(activeIndex22.transform, activeIndex22.transform.FindChild("Background"), topCamera, 0.0f, 0.0f);
		}
		
		else if (nindex == 8)
		{
			// 캔디몬 파워 100 티켓 구입
			OutGameManager.Instance.BuyShopItem();
			
			// The second popup's text is swapped in place for each of the two purchase steps.
			homePopup02.textLabel.text = tutorialList[nindex].scriptString;
			
			button.gameObject.SetActive(true);
						
			backGround.gameObject.SetActive(true);
			
			BoxCoordinateCalculation(activeIndex23.transform, activeIndex23.transform.FindChild("Background"), topCamera, 0.0f, 0.0f);
		}
		
		else if (nindex == 9)
		{
			// 캔디몬 파워 500 티켓 구입
			OutGameManager.Instance.BuyShopItem();
			
			homePopup02.textLabel.text = tutorialList[nindex].scriptString;
			
			button.gameObject.SetActive(true);

			backGround.gameObject.SetActive(true);
			
			BoxCoordinateCalculation(activeIndex24.transform, activeIndex24.transform.FindChild("Background"), topCamera, 0.0f, 0.0f);
		}
		
		else if (nindex == 10)
		{
			// Step 10 ends level tutorial 2, closes the purchase popup, and moves on to step 11 by
			// itself.
			GameSystem.leveltutorial = 0;
			OutGameManager.Instance.HideShopItemBuyPopup_Close();
			
			homePopup02.Hide();
			
			button.gameObject.SetActive(false);
			
			backGround.gameObject.SetActive(false);

			BoxCoordinateCalculation(activeIndex12.transform, activeIndex12.transform.FindChild("Background"), rootCamera, 0.0f, 0.0f);
			
			TutorialHomeManager_StepNext();
		}
		
		else if (nindex == 11)
		{
			// Step 11 does nothing and waits for an outside call to TutorialHomeManager_StepNext.
			yield break;
		}
		
		else if (nindex == 12)
		{
			yield return new WaitForSeconds(0.1f);
			
			TutorialScriptCheck(nindex, null);
		}
		
		else if (nindex == 13)
		{						
			backGround.gameObject.SetActive(true);
			button.gameObject.SetActive(true);
			
			// A nonzero z puts the arrow 50 units above the marker and rotates it by 180 degrees.
			float z =180;
			BoxCoordinateCalculation(activeIndex31.transform, activeIndex31.transform.FindChild("Background"), rootCamera, 0.0f, 0.0f, z);
		}
		
		else if (nindex == 14)
		{
			btn = false;
			
			OutGameManager.Instance.GoCandymonShop();
			
			button.gameObject.SetActive(true);
			
			backGround.gameObject.SetActive(true);
			
			// The offset comes from the item's own local y. For example, -200 gives ypos -100,
			// which puts the flipped arrow 100 units above the list container.
			float ypos = activeIndex32.transform.localPosition.y * 0.5f;
			
			BoxCoordinateCalculation(activeIndex32.transform.parent.parent, activeIndex32.transform.FindChild("Background"), listCamera, ypos, 0.0f);
		}
		
		else if (nindex == 15)
		{
			btn = true;
			GameSystem.candyball = false;
			
			OutGameManager.Instance.ShopCandymonBuy();
			
			button.gameObject.SetActive(true);
			
			backGround.gameObject.SetActive(true);
			
			float ypos = activeIndex33.transform.localPosition.y * 0.7f;
			
			BoxCoordinateCalculation(activeIndex33.transform.parent, activeIndex33.transform.FindChild("Background"), rootCamera, ypos, 0.0f);
		}
		
		else if (nindex == 16)
		{
			// The yield lets one frame pass before the candymon purchase is started.
			GameSystem.leveltutorial = 0;
			
			yield return null;
			
			OutGameManager.Instance.CandyMonBuy1();
			
			button.gameObject.SetActive(false);
			
			backGround.gameObject.SetActive(false);
			
			// The step waits until one of the three pick result windows is open, whichever of them
			// the purchase brings up.
			while(!CandymonPickOkWindow.Self.gameObject.activeSelf)
			{
				if(CandymonPickLevelupWindow.Self.gameObject.activeSelf)
					break;
				
				if(CandymonPickCoinWindow.Self.gameObject.activeSelf)
					break;
				
				yield return null;
			}
			
			yield return new WaitForSeconds(0.3f);
			
			button.gameObject.SetActive(true);

			backGround.gameObject.SetActive(true);
			
			BoxCoordinateCalculation(activeIndex34.transform, activeIndex34.transform.FindChild("Background"), topCamera, 0.0f, 0.0f);
		}

		else if (nindex == 17)
		{
			backGround.gameObject.SetActive(false);
			button.gameObject.SetActive(false);
			
			
			// Any of the pick result windows that is open is confirmed, and the menu is closed
			// before the tutorial moves on.
			if(CandymonPickOkWindow.Self.gameObject.activeSelf)
			{
				CandymonPickOkWindow.Self.Ok(null);
			}
			
			if(CandymonPickLevelupWindow.Self.gameObject.activeSelf)
			{
				CandymonPickLevelupWindow.Self.Ok(null);
			}
			
			if(CandymonPickCoinWindow.Self.gameObject.activeSelf)
			{
				CandymonPickCoinWindow.Self.Ok(null);
			}
			
			OutGameManager.Instance.HideSelectMenu();
			
			yield return new WaitForSeconds(0.1f);
			
			backGround.gameObject.SetActive(false);
			button.gameObject.SetActive(false);	
			
			TutorialHomeManager_StepNext();
		}
		
		else
		{
			// 18 to 20 have no step of their own: the last popup follows, and closing it ends the
			// tutorial.
			tutorialIndex = 21;
			
			// After the short delay, entry 21's popup is shown. Closing it runs the finishing
			// branch of TutorialHomeManager_StepNext.
			yield return new WaitForSeconds(0.1f);
			
			TutorialScriptCheck(tutorialIndex, null);
		}
	}
	
	/// <summary>
	/// Shows the text for an entry. Type 0 uses the first popup, and the arrow variant is chosen by
	/// id. Type 1 uses the second popup.
	/// </summary>
	private void TutorialScriptCheck(int id, GameObject activeobj)
	{
		if (tutorialList[id].scriptType == 0)
		{
			
			homePopup01.Initialize();
			
			// Only ids 0, 4, 12, 17 and 21 pick an arrow variant (0 to 4). Any other type-0 id
			// calls Initialize on the popup but never shows it.
			if (id == 0)
			{
				homePopup01.Show(0, tutorialList[id].scriptString);
			}
			
			else if(id == 4)
			{
				homePopup01.Show(1, tutorialList[id].scriptString);
			}
			
			else if(id == 12)
			{
				homePopup01.Show(2, tutorialList[id].scriptString);
			}
			
			else if(id == 17)
			{
				homePopup01.Show(3, tutorialList[id].scriptString);
			}
			
			else if(id == 21)
			{
				homePopup01.Show(4, tutorialList[id].scriptString);
			}
		}
		else if (tutorialList[id].scriptType == 1)
		{
			homePopup02.Initialize();
			homePopup02.Show2(tutorialList[id].scriptString);
		}
	}
	
	public void TutorialHomeManager_StepNext()
	{	
		// Calls are ignored once the tutorial has ended or been skipped, and before
		// TutorialHomeManager_Start has run.
		if (!tutorialFlag)
		{
			return;
		}
		
		
		// Step 21 is the last one: it stores 22, closes both popups without calling this method
		// again, and gives control back to OutGameManager.
		if(tutorialIndex == 21)
		{
			tutorialFlag = false;
			tutorialIndex = 22;
			// In level tutorials 2 and 3 the window is left up.
			if(GameSystem.leveltutorial == 2 || GameSystem.leveltutorial == 3)
			{
				
				Debug.Log("+++dont hide++"); 	
			}
			else
				TutorialHomeManager_Hide();
			
			homePopup01.HideSkip();
			homePopup02.Hide();
			
			OutGameManager.Instance.TutorialHomeLateProcess();
		}
		
		else
		{
			// Each later step starts its own coroutine, so one running step can overlap the next.
			tutorialIndex++;
			StartCoroutine("TutorialHomeManager_Step",tutorialIndex);
		}
		
		// The step is saved after every advance, so a restart resumes from the step just reached.
		TutorialHomeManager_Save();
	}
	
	public void TutorialHomeManager_Skip()
	{
		// Stores 22 at once. It uses HideSkip so that closing the first popup does not call
		// TutorialHomeManager_StepNext again.
		tutorialFlag = false;
		tutorialIndex = 22;
		TutorialHomeManager_Save();
		TutorialHomeManager_Hide();
		
		homePopup01.HideSkip();
		homePopup02.Hide();
		
		OutGameManager.Instance.TutorialHomeLateProcess();
	}
	
	/// <summary>
	/// Places the backdrop and the arrow button over a marker in the marker's local coordinates.
	/// ypos flips the arrow and shifts its y, zpos sets its depth, and z turns it and raises it.
	/// Transform.Rotate adds to the current rotation and does not set it.
	/// </summary>
	public void BoxCoordinateCalculation(Transform tran, Transform trans1, Camera cam, float ypos = 0, float zpos = 0, float z = 0)
	{
		currentCamera = cam;
		
		// 백그라운드
		backGround.transform.localPosition = new Vector3(backGround.transform.localPosition.x, backGround.transform.localPosition.y, -150.0f);
		
		
		// 버튼
		button.transform.Rotate(new Vector3(0, 0 ,0));
		// The default place is down and to the right of the marker. A marker at (100, 200) gives
		// the arrow (120, 165, -151), one unit in front of the backdrop.
		button.transform.localPosition = new Vector3(tran.transform.localPosition.x + 20,tran.localPosition.y - 35.0f, -151.0f);
		
		//지정 지역에 따른 차이
		if (z != 0)
		{
			// This replaces the default place. With z = 180 and a marker at (100, 200), the arrow
			// sits at (100, 250) and is turned a half turn.
			button.transform.localPosition = new Vector3(tran.localPosition.x,tran.localPosition.y + 50.0f , -151.0f);
			button.transform.Rotate(new Vector3(0, 0 , z));
		}
		
		// 지역별 y축 위치 조정
		if (ypos != 0)
		{
			// The flipped arrow is placed at the marker's y minus ypos. For example, ypos 60 with
			// the marker at y 200 gives y 140.
			button.transform.Rotate(0,0,180.0f);
			
			if(mScale != 2)
				button.transform.localPosition = new Vector3(tran.transform.localPosition.x - 20.0f,tran.transform.localPosition.y  - ypos, -151.0f);	
			else
				button.transform.localPosition = new Vector3(tran.transform.localPosition.x + 10.0f,tran.transform.localPosition.y  - ypos, -151.0f);
		}
		
		// 지역별 z축 위치 조정
		if(zpos != 0)
		{
			// zpos replaces only the depth and leaves the x and y chosen above.
			button.transform.localPosition = new Vector3(button.transform.localPosition.x,button.transform.localPosition.y, zpos);
		}
		
	}
	
	private void AlphaUpdateFinished(UITweener tween)
	{
		// The direction is reversed only when the fade ends exactly at 0 or 1. Otherwise the same
		// fade plays again.
		if(tweenAlpha.alpha == 0.0f)
        {
			tweenAlpha.from = 0.0f;
            tweenAlpha.to = 1.0f;
		}
		else if(tweenAlpha.alpha == 1.0f)
		{
			tweenAlpha.from = 1.0f;
            tweenAlpha.to = 0.0f;
		}
		
		AlphaStart();
	}
	
	private void AlphaStart()
	{
		// Reset sends the tween back to its start value, and Play(true) runs it forward from
		// there.
		tweenAlpha.Reset();
        tweenAlpha.Play(true);
	}
	
	private void AlphaUpdateFinished1(UITweener tween)
	{
		// This handler does the same as AlphaUpdateFinished for the skip sprite's slower
		// 0.8-second blink.
		if(tweenAlpha1.alpha == 0.0f)
        {
			tweenAlpha1.from = 0.0f;
            tweenAlpha1.to = 1.0f;
		}
		else if(tweenAlpha1.alpha == 1.0f)
		{
			tweenAlpha1.from = 1.0f;
            tweenAlpha1.to = 0.0f;
		}
		
		AlphaStart1();
	}
	
	private void AlphaStart1()
	{
		tweenAlpha1.Reset();
        tweenAlpha1.Play(true);
	}
}
