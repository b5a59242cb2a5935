/*
 * Drives the startup sequence that runs before the loading or lobby scene, as a staged state
 * machine. Update starts one coroutine per AsyncFlow stage, and each coroutine moves the flow on
 * by writing nextAsyncFlow when its work is done. The stages go from SDK login, through local
 * tables and settings, server user data and player info, to energy, events and character unlocks,
 * and then load the next scene asynchronously. Network and HTTP callbacks share state with the
 * coroutines through wait flags: a stage sets a flag before its request and polls it each frame
 * until the callback clears it. A failed HTTP login rewinds the machine to SDK login through
 * RestartLogin.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using LitJson;
using Protocol;



public class GameGate : MonoBehaviour
{
    private float bgalpha;
    
    private float bgactiontime;
    private GameObject statusRoot;
    private UILabel statusLabel;
    private UILabel expiredDateLabel;

    private bool asyncLevelLoadingDone;

    private bool waitCheckVersion = true;
    /// <summary>
    /// Each of these flags is set true by a stage just before it sends a request and cleared by the
    /// matching response handler, while the stage coroutine polls it once per frame.
    /// </summary>
    private bool waitHandShakeResponse;
    private bool waitAuthResponse;
    private bool waitMyInfoResponse;
    private bool waitRankingListResponse;
    private bool waitFriendListResponse;
    private bool waitKKOInviteFriendListResponse;
    private bool waitKKOFriendAdd;
    private bool waitItemInventoryResponse;
    private bool waitCheckEnergyCandy;
    private bool waitAchiList;
    private bool waitRankReward;
    private bool waitEventList;
    private bool waitNoticeList;

    /// <summary>
    /// The stage Update should run next; a stage starts only on a frame where this value differs
    /// from asyncFlow.
    /// </summary>
    private AsyncFlow nextAsyncFlow = AsyncFlow.SdkLogin;
    private bool fadingOutRequested;
    private bool exiting;

    /// <summary>
    /// The stage now running; it is None before the first Update, so the initial SdkLogin value
    /// counts as a change and starts that stage.
    /// </summary>
    private AsyncFlow asyncFlow;
    private bool waitGetUserData;
    /// <summary>
    /// Index of the next system notice that DownLoadPicLoop inspects; it only grows, so each notice
    /// is visited at most once per GameGate instance.
    /// </summary>
    private int mDownloadPicCount;
    private Texture2D newTexture;

    /// <summary>
    /// None, Done and Halted have no case in Update's switch, so moving to any of them leaves the
    /// flow idle; Done is picked up by Update's exit block instead.
    /// </summary>
    private enum AsyncFlow
    {
        None = 0,
        CheckVersion,
        SdkLogin,
        LoadEssencialAssets,
        LoadUserData,
        LoadMyInfo,
        RecvNetInfo,
        LoadLevel,
        Done,
        Halted, // Pause for error dailog
    }

    private static bool patchPerformed = false;

    /// <summary>
    /// Resets play mode to Normal, silences all sound and binds the status label by its scene path.
    /// GameObject.Find returns null when a path is missing, so the status label lookup would throw,
    /// while the version label is optional and only filled when found.
    /// </summary>
    private void Awake()
    {
        GameSystem.playMode = GameSystem.PlayMode.Normal;

        CCSound.StopAll(0f, 0f);

        statusRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Status");
        statusLabel = GameObject.Find("UI Root/Camera/CenterAnchor/Status/Label").GetComponent<UILabel>();
        statusLabel.text = "准备初始化中";

        GameSystem.fastIteration = false;

        GameObject versionObject = GameObject.Find("UI Root/Camera/BottomRight/Version");
        if (versionObject != null)
        {
            UILabel versionLabel = versionObject.GetComponent<UILabel>();
            if (versionLabel != null)
                versionLabel.text = string.Format("Ver. {0}", BuiltInfo.AppVersion);
        }
    }

    /// <summary>
    /// A critical failure is handled inside NetUtil and ends here. An outdated client gets a dialog
    /// whose confirm button, or its 5-second timeout, opens the market URL and quits, and
    /// waitHandShakeResponse stays set; only an accepted version clears it.
    /// </summary>
    void OnNetHandShake(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        HandShakeRes res = rar.Res as HandShakeRes;
        if (!res.VersionOK)
        {
            SysDlg_OK.Push("확인버튼을 누르시면\n업데이트 페이지로 이동해요.", "캔디코스터를 업데이트해 주세요.", "확인", delegate()
            {
                Application.OpenURL("market://details?id=com.example.jellycoaster");
                Application.Quit();
            }, 5f, SysDlg.TimeoutAction.Yes);
        }
        else
        {
            waitHandShakeResponse = false;
        }
    }

    /// <summary>
    /// Every listed result ends the app through a dialog, and a blocked account may open the
    /// contact URL first. Any other result, success included, falls through with no action and no
    /// flag change.
    /// </summary>
    void OnNetAuth(NFUN.ReqAndRes rar)
    {
        switch ((Result)rar.Result)
        {
        case Result.BlockUser:
            SysDlg_YesNo.Push("블럭처리된 계정이에요.\n고객센터에 문의 하세요.", "시스템알림", "종료", delegate()
            {
                Application.Quit();
            }, "문의하기", delegate()
            {
                Application.OpenURL(GameUrls.o2o);
                Application.Quit();
            });
            break;

        case Result.ServerFault:
            Debug.Log("FAULT!");
            SysDlg_OK.Push("캔디코스터를 준비중이에요. (1)", "점검중", "확인", delegate()
            {
                Application.Quit();
            });
            break;

        case Result.ServerDataFault:
            Debug.Log("DATA FAULT!");
            SysDlg_OK.Push("캔디코스터를 준비중이에요. (2)", "점검중", "확인", delegate()
            {
                Application.Quit();
            });
            break;

        case Result.Registered:
            SysDlg_OK.Push("캔디코스터를 플레이할 준비가 되었어요. (1)", "등록완료!", "확인", delegate()
            {
                Application.Quit();
            });
            break;

        case Result.RegisteredAlreadyClear:
            SysDlg_OK.Push("캔디코스터를 플레이할 준비가 되었어요. (2)", "등록완료!", "확인", delegate()
            {
                Application.Quit();
            });
            break;
        }
    }

    /// <summary>
    /// The player info is stored in Account before waitMyInfoResponse is cleared, so
    /// AsyncLoadMyInfo calls Account.Instance.Init only once the data is in place.
    /// </summary>
    void OnMyInfo(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        MyInfoRes res = rar.Res as MyInfoRes;
        Account.Instance.SetMyInfo(res.myInfo);

        waitMyInfoResponse = false;
    }

    /// <summary>
    /// A non-critical failure skips the store step but still clears the wait flag, so a waiting
    /// stage moves on instead of stalling; the handlers below follow the same pattern.
    /// </summary>
    void OnItemInventory(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        if (NetUtil.Succeeded(rar.Result))
        {
            ItemInventoryRes res = rar.Res as ItemInventoryRes;
            Account.Instance.SetItemInven(res.Inventory);
        }
        waitItemInventoryResponse = false;
    }

    void OnCheckEnergyCandy(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        if (NetUtil.Succeeded(rar.Result))
        {
            CheckEnergyCandyRes res = rar.Res as CheckEnergyCandyRes;
            Account.Instance.SetEnergyCandyInfo(res.EnergyCandyInfo, res.server_date);
        }
        waitCheckEnergyCandy = false;
    }

    void OnAchiList(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        if (NetUtil.Succeeded(rar.Result))
        {
            AchiListRes res = rar.Res as AchiListRes;
            Account.Instance.SetAchiInfo(res.infos);
        }
        waitAchiList = false;
    }

    /// <summary>
    /// A reward result is kept only when myHighScore is above zero; a score of 0 leaves Account's
    /// previous value untouched.
    /// </summary>
    void OnRankReward(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        if (NetUtil.Succeeded(rar.Result))
        {
            WeekRankRewardRes res = rar.Res as WeekRankRewardRes;
            if (res.myHighScore > 0)
                Account.Instance.WeekRankRewardRes = res;
        }
        waitRankReward = false;
    }

    void OnEventList(NFUN.ReqAndRes rar)
    {
        if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
            return;

        if (NetUtil.Succeeded(rar.Result))
        {
            Account.Instance.EventListRes = rar.Res as EventListRes;
        }
        waitEventList = false;
    }

    void OnSetMsgBlock(NFUN.ReqAndRes rar)
    {
    }

    void ShowWeekRankReward()
    {
        DateTime now = DateTime.Now;
        if (now.DayOfWeek == DayOfWeek.Sunday && now.Hour >= 22)
        {
        }
    }

    /// <summary>
    /// Fades the scene in and opens the service agreement dialog, which AsyncSdkLogin waits on.
    /// Setting asyncFlow to None makes the next Update see SdkLogin as a change and start it.
    /// </summary>
    private void Start()
    {
        CCSceneFade.FadeIn(0.25f);
        ServiceAgreements.Self.Show();

        asyncFlow = AsyncFlow.None;
        nextAsyncFlow = AsyncFlow.SdkLogin;
    }

    private void Update()
    {
        // Escape is ignored while any system dialog is open; otherwise it toggles the quit window,
        // because Show hides the window when it is already visible.
        if (!SysDlg.IsPushedAny && Input.GetKeyDown(KeyCode.Escape))
        {
            GameGateQuitWindow.Self.Show();
        }

        // Quick exit.
        if (asyncFlow == AsyncFlow.Done && !exiting)
        {
            // exiting latches, so the level activation below happens on the first Done frame only.
            // An expired build only logs the error, and both other branches activate the loaded
            // level.
            exiting = true;
            if (BuiltInfo.IsExpired)
            {
                CCDebug.LogError("Application is EXPIRED!");
            }
            else if (GameSystem.fastIteration)
            {
                SceneFadeOutDone();
            }
            else if (!fadingOutRequested)
            {
                fadingOutRequested = true;
                SceneFadeOutDone();
            }
        }

        // Evaluate flow events.
        if (nextAsyncFlow != asyncFlow && !BuiltInfo.IsExpired)
        {
            // The stage is adopted before its coroutine starts, so the next frame sees no change
            // and does not start that coroutine a second time. An expired build never advances.
            asyncFlow = nextAsyncFlow;
            switch (nextAsyncFlow)
            {
            case AsyncFlow.CheckVersion:
                StartCoroutine(AsyncCheckVersion());
                break;
            case AsyncFlow.SdkLogin:
                StartCoroutine(AsyncSdkLogin());
                break;
            case AsyncFlow.LoadEssencialAssets:
                StartCoroutine(AsyncLoadEssencialAssets());
                break;
            case AsyncFlow.LoadMyInfo:
                StartCoroutine(AsyncLoadMyInfo());
                break;
            case AsyncFlow.LoadUserData:
                StartCoroutine(AsyncLoadUserData());
                break;
            case AsyncFlow.RecvNetInfo:
                StartCoroutine(AsyncRecvNetInfo());
                break;
            case AsyncFlow.LoadLevel:
                StartCoroutine(AsyncLoadLevel());
                break;
            }
        }
    }

    /// <summary>
    /// AsyncLoadLevel registers this GameObject as CCSceneManager.asyncEventListener before it
    /// starts loading, then polls the flag set here.
    /// </summary>
    private void AsyncLevelLoadingDone()
    {
        asyncLevelLoadingDone = true;
    }

    /// <summary>
    /// Activates the level that AsyncLoadLevel loaded in the background; Update calls it once the
    /// flow reaches Done.
    /// </summary>
    private void SceneFadeOutDone()
    {
        CCSceneManager.ActivateLoadedLevel();
    }

    private IEnumerator AsyncCheckVersion()
    {
        if (!GameSystem.isGuestUser)
            while (waitCheckVersion)
                yield return null;

        nextAsyncFlow = AsyncFlow.SdkLogin;

        yield return null;
    }

    private void checkVersionCb(string _text)
    {
        if (_text == null)
        {
            waitCheckVersion = false;
            return;
        }

        JsonData data = JsonMapper.ToObject(_text);

        if ((int)data["ret"] != 1000)
        {
            waitCheckVersion = false;
            return;
        }

        int isUpdate = (int)data["data"]["update"];

        if (isUpdate == 0)
        {
            waitCheckVersion = false;
        }
        else if (isUpdate == 1)//forceUpdate
        {
            Debug.Log("New forece Version");
            waitCheckVersion = false;
        }
        else
        {
            Debug.Log("New Version");
            waitCheckVersion = false;
        }
    }
    private IEnumerator AsyncSdkLogin()
    {
        // The status panel is hidden while the consent dialog and the SDK login UI are in use, and
        // shown again once both are done.
        statusRoot.SetActive(false);

        // Two conditions must both hold: the SDK reports that login has finished and the consent
        // dialog is closed. RestartLogin clears mIsLoginDown, so after a failed server login this
        // loop waits for a fresh SDK login.
        while (!ATMSdk.Instance.mIsLoginDown || ServiceAgreements.Self.gameObject.activeSelf)
        {
            yield return null;
        }

        Debug.Log("login step 1:sdk login done");

        statusRoot.SetActive(true);

        // The next stage is queued before InitModule runs; Update acts on it only on a later
        // frame, after this coroutine has yielded.
        nextAsyncFlow = AsyncFlow.LoadEssencialAssets;

        NetConn.Instance.InitModule(true);

        yield return null;
    }

    private IEnumerator AsyncLoadEssencialAssets()
    {
        // Local data loads only while patchPerformed is false. A table loader counts as successful
        // when it returns an empty string; any other text pushes a quit dialog and sets Halted,
        // which has no stage, so the flow stops there.
        if (!patchPerformed)
        {
            string err = string.Empty;

            CCResourceDB.ReloadData();
            CCSound.Instance.Init();

            GameSettings.LoadIfRequired();
            GameSettings.ApplySettings();

            err = SysTable.Load();
            if (err != string.Empty)
            {
                SysDlg_OK.Push("SysTable.Load fail", "GameGet Error", "确定", delegate()
                {
                    Application.Quit();
                });
                nextAsyncFlow = AsyncFlow.Halted;
                yield break;
            }
            err = StringTable.Load();
            if (err != string.Empty)
            {
                SysDlg_OK.Push("StringTable.Load fail", "GameGet Error", "确定", delegate()
                {
                    Application.Quit();
                });
                nextAsyncFlow = AsyncFlow.Halted;
                yield break;
            }

            CCShapeSet.Init();
        }
        CCSound.Play("bgm_lobby");

        // Guest users skip the server user-data stage and go straight to player info.
        nextAsyncFlow = GameSystem.isGuestUser ? AsyncFlow.LoadMyInfo : AsyncFlow.LoadUserData;

        yield return null;

        Debug.Log("login step 2:local data done");
    }

    private IEnumerator AsyncLoadUserData()
    {
        // Only FastUser logins act here. A saved lastloginid is reused and user data is fetched at
        // once, while the default "0" means no id is saved, so the SDK login starts instead. Other
        // login types send nothing from this stage, so the loop waits until GetUserDataFinc or
        // RestartLogin clears waitGetUserData.
        waitGetUserData = true;

        if (GameSystem.userType == UserLoginType.FastUser)
        {
            string lastloginid = PlayerPrefs.GetString("lastloginid", "0");

            if (lastloginid.Equals("0"))
            {
                ATMSdk.Instance.UserLogin();
            }
            else
            {
                SRUserData.Instance.UserDataId = lastloginid;
                GetUserData();
            }
        }

        while (waitGetUserData)
            yield return null;

        // GetUserDataFinc has already queued LoadMyInfo; writing the same value again starts
        // nothing new, because Update starts a stage only when the value differs from asyncFlow.
        nextAsyncFlow = AsyncFlow.LoadMyInfo;

        yield return null;
    }

    private IEnumerator AsyncLoadMyInfo()
    {
        // The VIP flag is copied from the local database while the MyInfo request is in flight,
        // and Account.Init runs only after the response has been stored.
        waitMyInfoResponse = true;
        NetConn.Request(new MyInfoReq(), OnMyInfo);
        SRUserData.Instance.mIsVIP = NetModuleLocal.db.IsVip;
        while (waitMyInfoResponse)
            yield return null;

        Account.Instance.Init();

        nextAsyncFlow = AsyncFlow.RecvNetInfo;
    }

    private IEnumerator AsyncRecvNetInfo()
    {
        // A player whose tutorial flag is FALSE is sent to the tutorial with guidance turned on;
        // AsyncLoadLevel reads forceToTutorialLevel to choose the scene.
        if (Account.Instance.MyInfo.tutorial == eTutorialType.FALSE)
        {
            GameSystem.firstTutorial = true;
            GameSystem.forceToTutorialLevel = true;
            GameSystem.Guide = true;
        }
        else
        {
            GameSystem.forceToTutorialLevel = false;
        }

        // Fills friend leaderboard data from the local database and, for non-guests, sends the
        // notice list request, which this stage does not wait for.
        GetWorldLBData();
        SetStatusMessage("更新数据中", "获取糖果数量");
        // Energy candy and the event list are requested one after the other, and each request
        // waits for its own response before the next one goes out.
        waitCheckEnergyCandy = true;
        NetConn.Request(new CheckEnergyCandyReq(), OnCheckEnergyCandy);
        while (waitCheckEnergyCandy)
            yield return null;

        waitEventList = true;
        NetConn.Request(new EventListReq() { ver = 2 }, OnEventList);
        while (waitEventList)
            yield return null;

        // Character ids in SysTable are read as 1-based: with 3 characters, slots 0, 1 and 2 hold
        // the open state of ids 1, 2 and 3. LastPostUpdateTime is then set to seven days before
        // now.
        int charcnt = SysTable.Count<SysTable.CHARACTER>();
        Account.Instance.IsOpenCharacters = new AHBool[charcnt];
        string conditionString = string.Empty;

		for (int i = 0; i < Account.Instance.IsOpenCharacters.Length; i++)
        {
            SysTable.CHARACTER charInfo = SysTable.Get<SysTable.CHARACTER>(i + 1);
            Account.Instance.IsOpenCharacters[i] = charInfo.OpenCondition(out conditionString);
        }
        // init
        Account.Instance.LastPostUpdateTime = DateTime.Now.Subtract(new TimeSpan(7, 0, 0, 0));

        GameSystem.CheckExperimentalChar();
        nextAsyncFlow = AsyncFlow.LoadLevel;

        yield return null;

        Debug.Log("login step 3:local db done");
    }

    private IEnumerator AsyncLoadLevel()
    {
        // The flag is cleared before loading, and the listener is registered before the load
        // starts. Tutorial or guest mode loads GameLoading and everything else loads OutGame; Done
        // then lets Update activate the loaded level.
        asyncLevelLoadingDone = false;
        CCSceneManager.asyncEventListener = gameObject;

        if (GameSystem.forceToTutorialLevel || GameSystem.isGuestMode)
        {
            SetStatusMessage("加载中", "Loading loading level..");
            CCSceneManager.LoadLevelAsync("GameLoading", true);
            while (!asyncLevelLoadingDone)
                yield return null;
        }
        else
        {
            SetStatusMessage("加载主界面", "Loading outgame level..");
            CCSceneManager.LoadLevelAsync("OutGame", true);
            while (!asyncLevelLoadingDone)
                yield return null;
        }

        nextAsyncFlow = AsyncFlow.Done;

        yield return null;
    }

    #region Http API CallBack

    /// <summary>
    /// Handles the HTTP login reply. A null body, a ret other than 1000, or an id of one character
    /// or less each show an error and restart from SDK login, and an empty msg falls back to a
    /// generic text. For a new server user (isNewPlayer 1), the local database is read with
    /// fastIteration on only during that read. This captures VIP state, head id, lottery points and
    /// MyInfo before every PlayerPrefs key is deleted, and they are then saved again through
    /// SRUserData.
    /// </summary>
    public void LoginConnectionFinc(string _text)
    {
        if (_text == null)
        {
            SysDlg_OK.Push("无法连接服务器！", "错误", "确定", null);
            RestartLogin();
            return;
        }

        JsonData data = JsonMapper.ToObject(_text);

        if ((int)data["ret"] != 1000)
        {
            string msg = data["msg"].ToString();
            if (msg == null || msg.Length == 0)
                msg = "Unknown Error!";

            SysDlg_OK.Push(msg, "错误", "确定", null);
            RestartLogin();
            return;
        }

        string uId = data["data"]["_id"].ToString();

        if (uId == null || uId.Length <= 1)
        {
            SysDlg_OK.Push("服务器错误，用户id不正确", "错误", "确定", null);
            RestartLogin();
            return;
        }

        SRUserData.Instance.UserDataId = uId;
        GameSystem.isNewUser = (int)data["data"]["isNewPlayer"];

        if (GameSystem.isNewUser == 1)
        {
            Debug.LogError("Server New User!!!");
            GameSystem.fastIteration = true;
            NetModuleLocal.db.Load();

            int vipStatus = NetModuleLocal.db.IsVip;

            int headNo = NetModuleLocal.db.UserHeadId;
            int lotterynum = (int)NetModuleLocal.db.mLotteryPointNifo.mLotteryPoint;

            MyInfo myInfo = NetModuleLocal.MakeMyInfo();
            GameSystem.fastIteration = false;
            // All local prefs are wiped for the new server user. The consent, given before this
            // step, and lastloginid are written after the wipe, so they survive.
            PlayerPrefs.DeleteAll();
            AHPlayerPrefs.SetInt("ShowServiceAgreements", 0);
            SRUserData.Instance.SaveInfoToDB(vipStatus, headNo, lotterynum, myInfo);
            GetUserData(uId);
        }
        else
        {
            GetUserData();
        }
        // The id is saved for new and returning users alike, and AsyncLoadUserData reads it on the
        // next FastUser start to skip the SDK login.
        PlayerPrefs.SetString("lastloginid", uId);
        Debug.LogError("save last loginid in connect:" + uId);
    }

    /// <summary>
    /// The argument only picks the status text: empty for a returning user, the id for a new one.
    /// The request always sends SRUserData's current UserDataId, and GetUserDataFinc handles the
    /// reply.
    /// </summary>
    private void GetUserData(string text)
    {
        if (text == string.Empty)
            SetStatusMessage("服务器数据加载中……", "老用户调用GetUserData");
        else SetStatusMessage("网络数据加载中……", "新用户调用GetUserData");
        LFServerManager.Instance.Send("user/get", SRUserData.Instance.UserDataId, GetUserDataFinc);
    }

    private void GetUserData()
    {
        GetUserData(string.Empty);
    }

    /// <summary>
    /// Hands the raw reply to SRUserData, then releases AsyncLoadUserData and queues LoadMyInfo
    /// directly, whatever the reply held.
    /// </summary>
    public void GetUserDataFinc(string _text)
    {
        SRUserData.Instance.GetUserDataFinc(_text);

        waitGetUserData = false;
        nextAsyncFlow = AsyncFlow.LoadMyInfo;
    }

    private void GetWorldLBData()
    {
        GetFriendLBData();
    }

    /// <summary>
    /// Friend leaderboard data comes from the local database rather than the network, and guests
    /// send no notice request.
    /// </summary>
    private void GetFriendLBData()
    {
        SRUserData.Instance.GetFriendLBDataFinc(NetModuleLocal.db.FriendLBData);

        if (!GameSystem.isGuestUser)
            GetSysNoticeData();
    }

    private void GetSysNoticeData()
    {
        SetStatusMessage("获取游戏公告", "获取游戏公告");
        LFServerManager.Instance.Send("notice/list", SRUserData.Instance.UserDataId, GetNoticeCallFunc);
    }

    /// <summary>
    /// Stores the notice list in SRUserData, then runs DownLoadPicLoop from the current
    /// mDownloadPicCount.
    /// </summary>
    public void GetNoticeCallFunc(string _text)
    {
        SRUserData.Instance.GetSysNoticeFunc(_text);

        DownLoadPicLoop();
    }

    /// <summary>
    /// Walks the notice list from mDownloadPicCount. A notice with an empty picUrl is skipped by
    /// recursing to the next one, and the first notice that has a picUrl only advances the index
    /// and stops. With picUrls empty, set, empty, one call visits the first two notices and leaves
    /// the index at 2.
    /// </summary>
    private void DownLoadPicLoop()
    {
        if (SRUserData.Instance.mSysNoticeDatas == null)
            return;

        if (mDownloadPicCount >= SRUserData.Instance.mSysNoticeDatas.Count)
            return;

        if (SRUserData.Instance.mSysNoticeDatas[mDownloadPicCount]["picUrl"].ToString() != string.Empty)
        {
            mDownloadPicCount++;
        }
        else
        {
            mDownloadPicCount++;
            DownLoadPicLoop();
        }
    }

    private void DownLoadPicFunc(Texture texture)
    {
        if (texture == null)
            return;

        string path;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = Application.persistentDataPath + "/picturenotic";
        }
        else
        {
            path = Application.dataPath + "/picturenotic";
        }
        newTexture = texture as Texture2D;
        byte[] PNG = newTexture.EncodeToPNG();
        print(path);
        try
        {
            System.IO.File.WriteAllBytes(path + "" + mDownloadPicCount + ".png", PNG);
        }
        catch (System.IO.IOException err)
        {
            Debug.Log("SaveImage__" + err);
        }

        DownLoadPicLoop();
    }
    #endregion

    /// <summary>
    /// Only the user-facing text is shown; the developer text is accepted but not displayed.
    /// </summary>
    private void SetStatusMessage(string userFriendlyMessage, string devFriendlyMessage)
    {
        statusLabel.text = userFriendlyMessage;
    }

    /// <summary>
    /// Stops every coroutine on this component, including the running stage, and rewinds to SDK
    /// login. Clearing mIsLoginDown makes AsyncSdkLogin wait for a new login, and setting asyncFlow
    /// to None makes the next Update see SdkLogin as a change and start it. waitGetUserData is
    /// cleared so that no earlier wait is left pending.
    /// </summary>
    private void RestartLogin()
    {
        Debug.Log("[called] RestartLogin()");
        StopAllCoroutines();
        Debug.Log("[called] RestartLogin()1");
        ATMSdk.Instance.mIsLoginDown = false;
        ATMSdk.Instance.showButtons();
        statusRoot.SetActive(false);
        Debug.Log("[called] RestartLogin()2");
        waitGetUserData = false;
        asyncFlow = AsyncFlow.None;
        nextAsyncFlow = AsyncFlow.SdkLogin;
        Debug.Log("[called] RestartLogin()3");
    }
}
