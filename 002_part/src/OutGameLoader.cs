/*
 * Loading scene for the out-game (lobby) side. Start resets the same in-game state that
 * GameUnloader does, then either redirects guests and pending second tutorials or shows a tip and
 * image and starts loading. ProcessFlow asks the server for the player's info, waits for the
 * reply, initialises Account and sets loadingCompleted. Update then starts the async OutGame load
 * once. The bar tracks only that scene load.
 */
using UnityEngine;
using System.Collections;
using NFUN;

public class OutGameLoader : MonoBehaviour
{
	bool loadingCompleted;
	bool waitMyInfoResponse;
	bool waitItemInventoryResponse;

	UISlider uiSlider;
	UILabel uiTipText;
	int TipsCount;

    public static bool mRandomNumber = true ;

	void OnMyInfo(ReqAndRes rar)
	{
		// On a failed response the method returns with waitMyInfoResponse still true, so
		// ProcessFlow keeps waiting.
		if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
			return;

		waitMyInfoResponse = false;
		var res = rar.Res as MyInfoRes;
		Account.Instance.SetMyInfo(res.myInfo);
	}

	void OnItemInventory(ReqAndRes rar)
	{
		if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
			return;

		waitItemInventoryResponse = false;
		var res = rar.Res as ItemInventoryRes;
		Account.Instance.SetItemInven(res.Inventory);
	}

	IEnumerator ProcessFlow()
	{
		// 내정보 요청
		NetConn.Request(new MyInfoReq(), OnMyInfo);
		waitMyInfoResponse = true;
		// Polls once per frame until OnMyInfo clears the flag.
		while (waitMyInfoResponse)
			yield return null;

		yield return new WaitForSeconds(0.2f);

        Account.Instance.Init();

        // Set only after Account.Instance.Init, so the OutGame scene can't start loading before
        // the account data is ready.
        loadingCompleted = true;
		yield return null;
	}

	// Use this for initialization
	void Start()
	{
        mRandomNumber = false ;
        Helper.SetupResolutionUI_Size(800, 480);
		GameSystem.forceToEventLevel = false;
		tk2dSpineAnimation.frameRateThrottling = false;
        CCSound.OffLowPassFilters();
        CCSound.StopInGroup("sfx");
		CCSound.ClearSmoothVolume("$MainBGM$");
		CCSys.DestroyPools();
		CCUtil.SweepGarbages();

        if (GameSystem.isGuestMode)
            Application.LoadLevel("Gate");
        else
            if (GameSystem.forceToTutorialLevel2)
            Application.LoadLevel("GameLoading");
        else
        {
            // Called without a fade, so the network request starts in Start, before the progress
            // bar and tip are set up below.
            FadeInDone();


            var go = GameObject.Find("UI Root/Camera/ProgressBar");
            uiSlider = go.GetComponent<UISlider>();
            uiSlider.sliderValue = 0;

            uiTipText = GameObject.Find("UI Root/TipText").GetComponent<UILabel>();
            TipsCount = TipTexts.texts.Count;
            // Uses its own PlayerPrefs key, so this cycle runs separately from GameLoader's. The
            // same index-to-tip mapping applies, with 0 and 1 both showing the first tip.
            int tpIndex = PlayerPrefs.GetInt("OutGameLoaderIndex", 0) + 1;
            if (tpIndex > TipsCount)
                tpIndex = 0;

            PlayerPrefs.SetInt("OutGameLoaderIndex", tpIndex);

            if (tpIndex == 0)
            {
                uiTipText.text = TipTexts.GetText(0);
            }
            else
            {
                uiTipText.text = TipTexts.GetText(tpIndex - 1);
            }
            int r = Random.Range(1, 8);
            GameObject.Find("UI Root/Texture").GetComponent<UITexture>().mainTexture = Resources.Load("UI/Loading/loading_tuto0" + r) as Texture;
        }
	}

	void FadeInDone()
	{
		LoadResources();
		StartCoroutine(ProcessFlow());
	}

	void Update()
	{
		if (loadingCompleted)
		{
			CCSceneManager.asyncEventListener = gameObject;
			CCSceneManager.LoadLevelAsync("OutGame");

			// Cleared after the first load request, so the load starts only once.
			loadingCompleted = false;
		}
	}

	void AsyncLevelLoadingProgress(float progress)
	{
		// Clamped to 0..1 because the raw progress value is passed straight to the slider.
		uiSlider.sliderValue = Mathf.Clamp01(progress);
	}

	void AsyncLevelLoadingDone()
	{
		CCSceneManager.ActivateLoadedLevel();
	}

	void LoadResources()
	{
		CCSys.traceNewAllocations = false;
		CCUtil.SweepGarbages();
	}
}
