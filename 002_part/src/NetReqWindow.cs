using UnityEngine;

/// <summary>
/// The "waiting for the server" cover, shown while a request is out. The scenes that send requests
/// (OutGame, InGame) each hold one; scenes without it (the Gate) leave Self null, which NetConn and
/// NetUtil allow for.
/// </summary>
public class NetReqWindow : MonoBehaviour
{
	public static NetReqWindow Self = null;

	public bool shown
	{
		get { return gameObject.activeSelf; }
	}

	void Awake()
	{
		Self = this;
		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public static void Request(Protocol.Protocol req, NetConn.HandlerFunc action, bool alone = false)
	{
		Self.Show();
		NetConn.Request(req, action, alone);
	}
}
