using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Probe : MonoBehaviour
{
	public static List<string> Log = new List<string>();
	public GameObject mChild;
	public Probe mSelf;
	public Transform mOutside;
	public float mResumedAt = -1f;

	void Awake() { Log.Add("Awake " + name); }
	void Start() { Log.Add("Start " + name); }
	void Update() { if (!Log.Contains("Update " + name)) Log.Add("Update " + name); }
	void OnDestroy() { Log.Add("OnDestroy " + name); }
	void OnLevelWasLoaded(int level) { Log.Add("Loaded " + name); }
	void Hit(string what) { Log.Add("Hit " + what); }

	public IEnumerator WaitOne()
	{
		yield return new WaitForSeconds(1f);
		mResumedAt = Time.realtimeSinceStartup;
	}
}

public class EngineTests
{
	static string Fresh()
	{
		string dir = Launch.NewDevice();
		EngineHost.Reset(dir);
		Probe.Log.Clear();
		return dir;
	}

	[Fact]
	public void WaitForSecondsUsesScaledTime()
	{
		Fresh();
		var p = new GameObject("p").AddComponent<Probe>();
		Time.timeScale = 0.5f;
		p.StartCoroutine(p.WaitOne());
		EngineHost.Frames(59);
		Assert.Equal(-1f, p.mResumedAt);
		EngineHost.Frames(1);
		Assert.Equal(2f, p.mResumedAt, 3);
	}

	[Fact]
	public void LoadLevelKeepsOnlyDontDestroyOnLoad()
	{
		Fresh();
		EngineHost.RegisterScene("T1", () => EngineHost.Make("Gone", typeof(Probe)));
		EngineHost.RegisterScene("T2", () => EngineHost.Make("New", typeof(Probe)));
		EngineHost.LoadFirstScene("T1");
		var kept = new GameObject("Kept").AddComponent<Probe>();
		Object.DontDestroyOnLoad(kept.gameObject);
		GameObject gone = GameObject.Find("Gone");
		Application.LoadLevel("T2");
		Assert.True(gone != null);
		EngineHost.Frame();
		Assert.True(gone == null && kept != null && !gone);
		Assert.Equal("T2", Application.loadedLevelName);
		Assert.Contains("OnDestroy Gone", Probe.Log);
		Assert.Contains("Loaded Kept", Probe.Log);
		Assert.DoesNotContain("Start New", Probe.Log);
		EngineHost.Frame();
		Assert.True(Probe.Log.IndexOf("Start New") < Probe.Log.IndexOf("Update New"));
	}

	[Fact]
	public void InstantiateClonesAndRemapsReferences()
	{
		Fresh();
		var outside = new GameObject("Outside");
		var root = new GameObject("Slot");
		var child = new GameObject("Icon");
		child.transform.parent = root.transform;
		var p = root.AddComponent<Probe>();
		p.mChild = child;
		p.mSelf = p;
		p.mOutside = outside.transform;
		var clone = (GameObject)Object.Instantiate(root);
		var q = clone.GetComponent<Probe>();
		Assert.Equal("Slot(Clone)", clone.name);
		Assert.Same(clone.transform.GetChild(0).gameObject, q.mChild);
		Assert.Same(q, q.mSelf);
		Assert.Same(outside.transform, q.mOutside);
		Assert.Contains("Awake Slot(Clone)", Probe.Log);
	}

	[Fact]
	public void LookUpsMakeBlankObjectsButCodeMadeOnesStayAsMade()
	{
		Fresh();
		GameObject found = GameObject.Find("UI Root/Camera");
		Assert.Same(found, GameObject.Find("UI Root/Camera"));
		Assert.Equal("UI Root", found.transform.parent.name);
		Assert.NotNull(found.GetComponent<Probe>());
		Assert.Contains("Awake Camera", Probe.Log);
		Assert.NotNull(found.camera);
		Transform deep = found.transform.Find("Panel/Button");
		Assert.Same(deep, found.transform.Find("Panel").FindChild("Button"));
		var made = new GameObject("Made");
		Assert.Null(made.GetComponent<Probe>());
		Assert.Null(Object.Instantiate(made) is GameObject g ? g.GetComponent<Probe>() : null);
		var prefab = (GameObject)Resources.Load("UI/NoSuchPrefab");
		Assert.NotNull(((GameObject)Object.Instantiate(prefab)).GetComponent<Probe>());
	}

	[Fact]
	public void PlayerPrefsRoundTripThroughTheFile()
	{
		string dir = Fresh();
		PlayerPrefs.SetString("s", "a\tb\nc\\n");
		PlayerPrefs.SetInt("i", 42);
		PlayerPrefs.SetFloat("f", 0.1f);
		PlayerPrefs.Save();
		EngineHost.Reset(dir);
		Assert.Equal("a\tb\nc\\n", PlayerPrefs.GetString("s"));
		Assert.Equal(42, PlayerPrefs.GetInt("i"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("f"));
		Assert.Equal(7, PlayerPrefs.GetInt("none", 7));
	}

	[Fact]
	public void SendMessageAndInvokeReachPrivateMethods()
	{
		Fresh();
		var p = new GameObject("p").AddComponent<Probe>();
		p.SendMessage("Hit", "now");
		p.Invoke("Start", 0.5f);
		Assert.True(p.IsInvoking("Start"));
		EngineHost.Frames(14);
		Assert.Single(Probe.Log.FindAll(s => s == "Start p"));
		EngineHost.Frames(1);
		Assert.Equal(2, Probe.Log.FindAll(s => s == "Start p").Count);
		Assert.False(p.IsInvoking("Start"));
		Assert.Contains("Hit now", Probe.Log);
	}
}
