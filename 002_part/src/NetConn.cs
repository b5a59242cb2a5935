/*
 * Routes every protocol request from the game to a replaceable NetModule child object and shows
 * network failures to the player. Static wrappers reach the singleton instance and build handshake
 * or auth requests where needed. They then pass each request to the module, either with a
 * GameObject and method name or with a HandlerFunc callback. The module reports failures through
 * OnNetworkError, which only stores the request; Update later shows a dialog and, for non-critical
 * failures, resends it. InitModule must run before any request, since both private _Request
 * methods call netModule directly.
 */
using System.Security.Cryptography;
using UnityEngine;
using Debug = AppDebug;

using NFUN;

/// <summary>
/// 網路連線物件
/// 這個Object會承載所有跟AP Server之間的溝通
/// </summary>
public class NetConn : SingletonMonoBehaviour<NetConn>
{
	public enum NetMode
	{
		None,
		Local,		// 要連線本地AP
		Remote,		// 要連線遠端AP
	};

	/// <summary>
	/// Callback form used by the Request overloads that take an action instead of a dispatcher
	/// object and method name.
	/// </summary>
	public delegate void HandlerFunc(NFUN.ReqAndRes rar);
	public NetMode netMode = NetMode.None;

	public static AHLong mySuid = 0;
	public static AHString myNickname = string.Empty;
	public static AHBool couponNo = true;
	/// <summary>
	/// Both parts go into every handshake through MakeHandShakeReq, and PROTOCOL_VER_STRING formats
	/// them as "4.0".
	/// </summary>
	public static short PROTOCOL_VER_MAJOR { get { return 4; } }
	public static short PROTOCOL_VER_MINOR { get { return 0; } }
	
	public static string PROTOCOL_VER_STRING
	{
		get { return string.Format("{0}.{1}", PROTOCOL_VER_MAJOR, PROTOCOL_VER_MINOR); }
	}
	
	/// <summary>
	/// Any value above zero makes both _Request overloads refuse to send and return false.
	/// </summary>
	public int networkErrorCount = 0;
	
	// 最後中斷的請求
	public NFUN.ReqAndRes lastOutstandingRar;
	/// <summary>
	/// OnNetworkError sets this together with lastOutstandingRar, and Update clears it once
	/// handled; it decides between the end-game dialog and the retry dialog.
	/// </summary>
	public bool lastOutstandingCritical;
	
	public string url = string.Empty;

	private NetModule netModule;
	
	public bool isLocalServer
	{
		get { return netMode == NetMode.Local; }
	}
	
	public bool isRemoteServer
	{
		get { return netMode == NetMode.Remote; }
	}

	// Singleton
	protected override void Awake()
	{
		base.Awake();
		// Keeps the connection across scene loads; _SetNetMode marks the module child it creates
		// the same way so that it survives too.
		GameObject.DontDestroyOnLoad (gameObject);
	}
	
	// Use this for initialization
	public void Start()
	{
	}
	
	#region Generic Initialization

	/// <summary>
	/// With force true the module is rebuilt even when the mode is unchanged; fastIteration sets
	/// Local mode before the rebuild.
	/// </summary>
	public void InitModule(bool force = true)
	{
			if (GameSystem.fastIteration)
			{
				netMode = NetMode.Local;
			}

		_SetNetMode(netMode, force);
	}

	public static void SetNetMode(NetMode newNetMode)
	{
		SingletonMonoBehaviour<NetConn>.Instance._SetNetMode(newNetMode, true);
	}

	/// <summary>
	/// Tears down any existing module before creating the new one, so at most one module child sits
	/// under this object after each call.
	/// </summary>
	private void _SetNetMode(NetMode newNetMode, bool force)
	{
		newNetMode = NetMode.Local;
		if (newNetMode == netMode && !force)
		{
			return;
		}

		netMode = newNetMode;

		if (netModule != null)
		{
			// DestroyImmediate rather than Destroy removes the old module before its replacement
			// is created in the same call.
			GameObject.DestroyImmediate(netModule.gameObject);
			netModule = null;
		}


		// create new Module
		GameObject moduleGameObject = null;
		if (netMode == NetMode.Remote)
		{
			moduleGameObject = new GameObject("RemoteServer");
			netModule = moduleGameObject.AddComponent<NetModuleRemote>();
		}
		else
		{
			moduleGameObject = new GameObject("LocalServer");
			netModule = moduleGameObject.AddComponent<NetModuleLocal>();
		}

		DontDestroyOnLoad(moduleGameObject);
		moduleGameObject.transform.parent = this.gameObject.transform;

		// module init
		netModule.InitModule(this);
	}

	#endregion


	#region Protocol Request/Response Send

	public static bool RequestHandShake(GameObject dispatcher = null, string dispatcherMethodName = null, bool alone = false)
	{
		return SingletonMonoBehaviour<NetConn>.Instance._RequestHandShake(dispatcher, dispatcherMethodName, alone);
	}
	

	public static bool RequestAuth(string kktId, string kktNickname, string portraitUrl, string pushDeviceToken, GameObject dispatcher = null, string dispatcherMethodName = null, bool alone = false)
	{
		return SingletonMonoBehaviour<NetConn>.Instance._RequestAuth(kktId, kktNickname, portraitUrl, pushDeviceToken, dispatcher, dispatcherMethodName, alone);
	}
	
	public static bool Request(Protocol.Protocol req, GameObject dispatcher = null, string dispatcherMethodName = null, bool alone = false)
	{
		return SingletonMonoBehaviour<NetConn>.Instance._Request(req, dispatcher, dispatcherMethodName, alone);
	}

	private bool _RequestHandShake(GameObject dispatcher = null, string dispatcherMethodName = null, bool alone = false)
	{
		return this._Request(MakeHandShakeReq(), dispatcher, dispatcherMethodName, alone);
	}

	private bool _RequestAuth(string kktId, string kktNickname, string portraitUrl, string pushDeviceToken, GameObject dispatcher = null, string dispatcherMethodName = null, bool alone = false)
	{
		return this._Request(MakeAuthReq(kktId, kktNickname, portraitUrl, pushDeviceToken), dispatcher, dispatcherMethodName, alone);
	}

	/// <summary>
	/// Returns true once the request is passed to the module, not when a response arrives; false
	/// means only that the error count blocked sending.
	/// </summary>
	private bool _Request(Protocol.Protocol req, GameObject dispatcher = null, string dispatcherMethodName = null, bool alone = false)
	{
		if (networkErrorCount > 0)
		{
			return false;
		}
		
		netModule.Request(req, dispatcher, dispatcherMethodName, alone);
		return true;
	}


	public static bool RequestHandShake(HandlerFunc action, bool alone = false)
	{
		return SingletonMonoBehaviour<NetConn>.Instance._RequestHandShake(action, alone);
	}
	
	public static bool RequestAuth(string kktId, string kktNickname, string portraitUrl, string pushDeviceToken, HandlerFunc action, bool alone = false)
	{
		return SingletonMonoBehaviour<NetConn>.Instance._RequestAuth(kktId, kktNickname, portraitUrl, pushDeviceToken, action, alone);
	}
	
	public static bool Request(Protocol.Protocol req, HandlerFunc action, bool alone = false)
	{
		return SingletonMonoBehaviour<NetConn>.Instance._Request(req, action, alone);
	}
	
	private bool _RequestHandShake(HandlerFunc action, bool alone = false)
	{
		return this._Request(MakeHandShakeReq(), action, alone);
	}
	
	private bool _RequestAuth(string kktId, string kktNickname, string portraitUrl, string pushDeviceToken, HandlerFunc action, bool alone = false)
	{
		return this._Request(MakeAuthReq(kktId, kktNickname, portraitUrl, pushDeviceToken), action, alone);
	}

	private HandShakeReq MakeHandShakeReq()
	{
		HandShakeReq req = new HandShakeReq();
		req.VersionMajor = PROTOCOL_VER_MAJOR;
		req.VersionMinor = PROTOCOL_VER_MINOR;
		return req;
	}

	/// <summary>
	/// Udid and KktId both carry kktId. The two checksum fields start empty and are filled with
	/// assembly signatures and the downloadable assets hash when the market is the Google one.
	/// </summary>
	private AuthReq MakeAuthReq(string kktId, string kktNickname, string portraitUrl, string pushDeviceToken)
	{
		AuthReq req = new AuthReq();

		req.Udid = kktId;		

		req.KktId = kktId;

		req.KktNickname = kktNickname;

		req.PortraitUrl = portraitUrl;

		req.deviceToken = pushDeviceToken;

		req.country = NetInfo.countryCode;

		req.os_version = SystemInfo.operatingSystem;
		req.os_language = Application.systemLanguage.ToString();
		req.market = eMarketCode.market_google;
		req.checkclient = string.Empty;
		req.checkdata = string.Empty;

		if (req.market == eMarketCode.market_google)
		{
			string assemblyChecksums = AHIntegrity.GetAssemblySignatures();
			req.checkclient = assemblyChecksums;

			string downloadableChecksums = DownloadableAssets.LocalFilesHash;
			req.checkdata = downloadableChecksums;
		}

		return req;
	}
	
	private bool _Request(Protocol.Protocol req, HandlerFunc action, bool alone = false)
	{
		if (networkErrorCount > 0)
		{
			return false;
		}
		
		netModule.Request(req, action, alone);
		return true;
	}
	#endregion
	
	/// <summary>
	/// Lets other code report a send error without a reference to the instance by forwarding it to
	/// OnDispatchError on the singleton.
	/// </summary>
	public static void RaiseError(string error)
	{
		NetConn conn = SingletonMonoBehaviour<NetConn>.Instance;
		conn.OnDispatchError(error);
	}
	
	#region Event Notification
	/// <summary>
	/// Only records the failed request, and handling waits for the next Update; a second failure
	/// before then replaces the first.
	/// </summary>
	public void OnNetworkError(NFUN.ReqAndRes outstandingRar, bool critical)
	{
		this.lastOutstandingRar = outstandingRar;
		this.lastOutstandingCritical = critical;
	}
	
	// Send Protocol 發送時出現的錯誤事件
	public void OnDispatchError(string error)
	{
	}
	
	// 完成HandShake事件
	public void OnHandShaked(bool versionOK)
	{
	}

	// 完成Auth事件	
	public void OnAuthenticated()
	{
	}
	#endregion
	
	#region Response Handler
	private void Update()
	{
		// Clearing after handling makes each recorded failure produce one dialog.
		if ( this.lastOutstandingRar != null )
		{
			this.HandleNetworkError(this.lastOutstandingRar, this.lastOutstandingCritical);
			this.lastOutstandingRar = null;
			this.lastOutstandingCritical = false;
		}
	}
	
	private void HandleNetworkError(NFUN.ReqAndRes outstandingRar, bool outstandingCritical)
	{
		// Handshake and auth failures get no dialog and no retry here.
		if (outstandingRar.Req.ProtocolID == ProtocolID.HandShake_Code
		|| outstandingRar.Req.ProtocolID == ProtocolID.Auth_Code )
		{
			return;
		}
		
		// Remembers whether the request window was visible, so the retry path can show it again
		// after hiding it for the dialog.
		bool netReqWindowShown = false;
		if (NetReqWindow.Self != null)
		{
			netReqWindowShown = NetReqWindow.Self.shown;
			if (netReqWindowShown)
			{
				NetReqWindow.Self.Hide();
			}
		}
		
		if (outstandingCritical)
		{
			const string errMsg = "点击确定后游戏结束\n请重新操作";
			// Critical failures are not retried; confirming the dialog loads the RetourToGate
			// scene.
			SysDlg_OK.Push(errMsg, "无法处理该请求", "确认", () => { Application.LoadLevel("RetourToGate"); }, 0f, SysDlg.TimeoutAction.Yes);
		}
		else
		{
			const string errMsg = "请确认网络状况后\n再次尝试";
			SysDlg_OK.Push(errMsg, "发生请求错误", "确认", 
				() =>
				{
					if (netReqWindowShown && NetReqWindow.Self != null)
					{
						NetReqWindow.Self.Show();
					}
					// Resends the same ReqAndRes straight through the module, without the
					// networkErrorCount check in _Request.
					netModule.Request(outstandingRar);
				}
			, 0f, SysDlg.TimeoutAction.Yes);
		}
	}

	public void OnResponse(NFUN.ReqAndRes rar)
	{
	}
	#endregion

}
