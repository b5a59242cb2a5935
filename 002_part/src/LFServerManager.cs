using System;
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// Client of the game's HTTP server: posts a call to GameUrls.server + path and hands the reply
/// text, or null on a network error, to the callback.
/// </summary>
public class LFServerManager : MonoBehaviour
{
	private static LFServerManager instance;

	// Server time less local time, from the "time" (Unix seconds) of the last reply that had one.
	private TimeSpan mTimeOffset = TimeSpan.Zero;

	public static LFServerManager Instance
	{
		get
		{
			if (instance == null)
				new GameObject("LFServerManager").AddComponent<LFServerManager>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// id is the caller's user data id; fields are name, value pairs.
	/// </summary>
	public void Send(string path, string id, Action<string> callback, params string[] fields)
	{
		NetClass net = new NetClass();
		net.port = GameUrls.server + path;
		net.form = new WWWForm();
		net.form.AddField("id", id);
		for (int i = 0; i + 1 < fields.Length; i += 2)
			net.form.AddField(fields[i], fields[i + 1]);
		StartCoroutine(Post(net, callback));
	}

	IEnumerator Post(NetClass net, Action<string> callback)
	{
		WWW www = new WWW(net.port, net.form);
		yield return www;

		string text = www.error == null ? www.text : null;
		if (text != null && text.StartsWith("{"))
		{
			JsonData jd = JsonMapper.ToObject(text);
			if (jd.ContainsKey("time"))
				mTimeOffset = DateTimeOffset.FromUnixTimeSeconds((int)jd["time"]).LocalDateTime - DateTime.Now;
		}
		if (callback != null)
			callback(text);
	}

	public DateTime GetNowTime()
	{
		return DateTime.Now + mTimeOffset;
	}
}
