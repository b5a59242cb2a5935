// Stand-in for the Unity engine: the player's side (frame loop, scene table, lifecycle calls, in-process servers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		sealed class Invocation
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Time;
		}

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<Invocation> sInvokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> sDestroys = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<Object> sDying = new HashSet<Object>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly List<string> sSceneOrder = new List<string>();
		static readonly Dictionary<string, Func<string, Dictionary<string, string>, string>> sServers = new Dictionary<string, Func<string, Dictionary<string, string>, string>>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<AsyncOperation> sLoads = new List<AsyncOperation>();
		internal static readonly List<WWW> sRequests = new List<WWW>();
		internal static HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sKeysNext = new HashSet<KeyCode>();
		static List<GameObject> sDeferred;
		static string sPendingLevel;
		static bool sInEndOfFrame;

		public static bool QuitRequested { get; internal set; }
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static IList<GameObject> Objects
		{
			get { return sObjects.FindAll(go => !go.transform.root.gameObject.mPrefab); }
		}

		internal static List<GameObject> AllObjects
		{
			get { return sObjects; }
		}

		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in sObjects)
			{
				go.mDestroyed = true;
				foreach (Component c in go.mComponents)
					c.mDestroyed = true;
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			sDying.Clear();
			sLoads.Clear();
			sRequests.Clear();
			sKeys.Clear();
			sKeysNext.Clear();
			sPendingLevel = null;
			sDeferred = null;
			QuitRequested = false;
			Time.Reset();
			Random.Reset();
			Resources.Reset();
			Application.sLevelName = "";
			Application.sLevel = 0;
			Application.persistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!sScenes.ContainsKey(name))
				sSceneOrder.Add(name);
			sScenes[name] = build;
		}

		public static void Serve(string urlPrefix, Func<string, Dictionary<string, string>, string> handler)
		{
			sServers[urlPrefix] = handler;
		}

		internal static Func<string, Dictionary<string, string>, string> Server(string url)
		{
			foreach (var p in sServers)
			{
				if (url != null && url.StartsWith(p.Key, StringComparison.Ordinal))
					return p.Value;
			}
			return null;
		}

		public static void LoadFirstScene(string name)
		{
			if (HasScene(name))
				LoadNow(name);
		}

		// A blank scene object at a name or path, with these components (for scene builders).
		public static GameObject Make(string path, params Type[] components)
		{
			GameObject go = GameObject.Find(path);
			go.mBlank = true;
			foreach (Type t in components)
				go.GetComponent(t);
			return go;
		}

		public static void PressKey(KeyCode key)
		{
			sKeysNext.Add(key);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++)
				Frame();
		}

		public static void Wait(float seconds)
		{
			double end = Time.sRealTime + seconds - 1e-6;
			while (Time.sRealTime < end && !QuitRequested)
				Frame();
		}

		public static void Frame()
		{
			Time.Advance();
			sKeys = sKeysNext;
			sKeysNext = new HashSet<KeyCode>();
			foreach (WWW w in sRequests.ToArray())
				w.Complete();
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.mLive && !mb.mStarted)
				{
					mb.mStarted = true;
					if (Call(mb, "Start") is IEnumerator routine)
						StartCoroutine(mb, routine);
				}
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
			// more times per frame to keep a fixed timestep.
			CallAll("FixedUpdate");
			CallAll("Update");
			RunInvokes();
			RunCoroutines();
			CallAll("LateUpdate");
			sInEndOfFrame = true;
			RunCoroutines();
			sInEndOfFrame = false;
			foreach (var d in sDestroys.ToArray())
			{
				if (d.Value <= Time.sTime + 1e-5)
				{
					sDestroys.Remove(d);
					if (d.Key)
						DestroyNow(d.Key);
				}
			}
			foreach (AsyncOperation op in sLoads.ToArray())
				op.Advance();
			if (sPendingLevel != null)
			{
				string level = sPendingLevel;
				sPendingLevel = null;
				LoadNow(level);
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.mLive && mb.mStarted)
					Call(mb, method);
			}
		}

		internal static void Register(GameObject go)
		{
			sObjects.Add(go);
		}

		internal static void Register(MonoBehaviour mb)
		{
			sBehaviours.Add(mb);
		}

		internal static bool HasScene(string name)
		{
			if (name != null && sScenes.ContainsKey(name))
				return true;
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		internal static void RequestLoad(string name)
		{
			if (HasScene(name))
				sPendingLevel = name;
		}

		internal static void LoadNow(string name)
		{
			Debug.Log("Loading scene " + name);
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.transform.parent == null && !go.mKeep && !go.mPrefab && go)
					DestroyNow(go);
			}
			Application.sLevelName = name;
			Application.sLevel = sSceneOrder.IndexOf(name);
			Time.sLevelStart = Time.sTime;
			// As in a scene, every object exists before the first Awake.
			sDeferred = new List<GameObject>();
			try
			{
				sScenes[name]();
			}
			finally
			{
				List<GameObject> made = sDeferred;
				sDeferred = null;
				foreach (GameObject go in made)
					Refresh(go);
			}
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.mLive)
					Call(mb, "OnLevelWasLoaded", Application.sLevel);
			}
		}

		// Sends the lifecycle calls that follow a change of activity under this object.
		internal static void Refresh(GameObject root)
		{
			if (root.mDestroyed)
				return;
			if (sDeferred != null)
			{
				sDeferred.Add(root);
				return;
			}
			foreach (GameObject go in root.transform.Walk())
			{
				foreach (Component c in go.mComponents.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.mDestroyed)
						continue;
					bool active = go.activeInHierarchy;
					if (active && !mb.mAwoken)
					{
						mb.mAwoken = true;
						Call(mb, "Awake");
						active = go.activeInHierarchy && !mb.mDestroyed;
					}
					bool live = active && mb.mEnabled;
					if (live && !mb.mLive)
					{
						mb.mLive = true;
						Call(mb, "OnEnable");
					}
					else if (!live && mb.mLive)
					{
						mb.mLive = false;
						Call(mb, "OnDisable");
					}
					if (!active)
						StopCoroutines(mb);
				}
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			sDestroys.Add(new KeyValuePair<Object, double>(obj, Time.sTime + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			var comp = obj as Component;
			if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (!sDying.Add(obj))
				return;
			var objects = go != null ? new List<GameObject>(go.transform.Walk()) : new List<GameObject>();
			var comps = new List<Component>();
			if (comp != null)
				comps.Add(comp);
			foreach (GameObject g in objects)
				comps.AddRange(g.mComponents);
			foreach (Component c in comps)
			{
				if (c is MonoBehaviour mb && mb.mLive)
				{
					mb.mLive = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Component c in comps)
			{
				if (c is MonoBehaviour mb && mb.mAwoken)
					Call(mb, "OnDestroy");
			}
			foreach (Component c in comps)
			{
				c.mDestroyed = true;
				if (c is MonoBehaviour mb)
				{
					sBehaviours.Remove(mb);
					StopCoroutines(mb);
					sInvokes.RemoveAll(i => i.Owner == mb);
				}
			}
			if (comp != null)
				comp.gameObject.mComponents.Remove(comp);
			foreach (GameObject g in objects)
			{
				g.mDestroyed = true;
				sObjects.Remove(g);
			}
			if (go != null)
				go.transform.SetParentRaw(null);
			obj.mDestroyed = true;
			sDying.Remove(obj);
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			if (sMethods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length < found.GetParameters().Length))
						found = m;
				}
			}
			return sMethods[key] = found;
		}

		static object Invoke(Component c, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			try
			{
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					if (value == null && pt.IsValueType)
						value = Activator.CreateInstance(pt);
					else if (value != null && !pt.IsInstanceOfType(value))
						value = pt.IsEnum ? Enum.Parse(pt, value.ToString()) : Convert.ChangeType(value, pt);
					args = new[] { value };
				}
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException || e is OverflowException)
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": " + e.Message);
			}
			return null;
		}

		static object Call(MonoBehaviour mb, string method, object value = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), method);
			return m == null ? null : Invoke(mb, m, value);
		}

		internal static object CallMethod(MonoBehaviour mb, string method, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), method);
			if (m == null)
				Debug.LogError("Method " + method + " not found on " + mb.GetType().Name);
			return m == null ? null : Invoke(mb, m, value);
		}

		internal static bool Send(GameObject go, string method, object value)
		{
			bool found = false;
			if (!go.activeInHierarchy)
				return false;
			foreach (Component c in go.mComponents.ToArray())
			{
				MethodInfo m = c.mDestroyed ? null : FindMethod(c.GetType(), method);
				if (m != null)
				{
					found = true;
					Invoke(c, m, value);
				}
			}
			return found;
		}

		internal static GameObject FindPath(string path)
		{
			string[] parts = path.Split('/');
			GameObject inactive = null;
			foreach (GameObject go in sObjects)
			{
				if (go.mDestroyed || go.name != parts[parts.Length - 1] || go.transform.root.gameObject.mPrefab)
					continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--)
					t = t.parent;
				if (i >= 0)
					continue;
				if (go.activeInHierarchy)
					return go;
				inactive = inactive ?? go;
			}
			return inactive;
		}

		internal static void Quit()
		{
			QuitRequested = true;
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.mAwoken && !mb.mDestroyed)
					Call(mb, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { mOwner = owner, mRoutine = routine };
			sCoroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.mDone)
				return;
			if (!more)
			{
				c.mDone = true;
				sCoroutines.Remove(c);
				if (c.mWaiters != null)
				{
					foreach (Coroutine w in c.mWaiters)
					{
						if (!w.mDone && w.mWait == c)
							Step(w);
					}
				}
				return;
			}
			object y = c.mRoutine.Current;
			c.mReadyFrame = Time.sFrameCount + (y is WaitForEndOfFrame && !sInEndOfFrame ? 0 : 1);
			if (y is WaitForSeconds w4s)
				c.mResumeTime = Time.sTime + w4s.mSeconds;
			else if (y is IEnumerator e)
				y = StartCoroutine(c.mOwner, e);
			if (y is Coroutine co && !co.mDone)
				(co.mWaiters ?? (co.mWaiters = new List<Coroutine>())).Add(c);
			c.mWait = y;
		}

		static bool Ready(Coroutine c)
		{
			if (Time.sFrameCount < c.mReadyFrame || (c.mWait is WaitForEndOfFrame) != sInEndOfFrame)
				return false;
			if (c.mWait is WaitForSeconds)
				return Time.sTime + 1e-5 >= c.mResumeTime;
			if (c.mWait is Coroutine co)
				return co.mDone;
			if (c.mWait is AsyncOperation op)
				return op.isDone;
			if (c.mWait is WWW www)
				return www.mDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (!c.mDone && Ready(c))
					Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mOwner == (object)owner)
				{
					c.mDone = true;
					sCoroutines.Remove(c);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			sInvokes.Add(new Invocation { Owner = owner, Method = method, Time = Time.sTime + delay });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			sInvokes.RemoveAll(i => i.Owner == (object)owner && i.Method == method);
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return sInvokes.Exists(i => i.Owner == (object)owner && i.Method == method);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(i) || Time.sTime + 1e-5 < i.Time)
					continue;
				sInvokes.Remove(i);
				CallMethod(i.Owner, i.Method, null);
			}
		}
	}
}
