// Stand-in for the Unity engine: the application, scene loading and asynchronous operations.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, Japanese = 22, Korean = 23, Unknown = 42
	}

	public static class Application
	{
		internal static string sLevelName = "";
		internal static int sLevel;

		public static string persistentDataPath { get; internal set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string loadedLevelName { get { return sLevelName; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name)
		{
			EngineHost.RequestLoad(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation(EngineHost.HasScene(name) ? name : null);
			EngineHost.sLoads.Add(op);
			return op;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineHost.Quit();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		string mLevel;
		float mProgress;
		bool mDone;
		public bool allowSceneActivation = true;

		internal AsyncOperation(string level)
		{
			mLevel = level;
		}

		public bool isDone
		{
			get { return mDone; }
		}

		public float progress
		{
			get { return mProgress; }
		}

		// Progress climbs to 0.9 over a few frames; the scene is activated once allowed.
		internal void Advance()
		{
			if (mLevel == null)
				return;
			if (mProgress < 0.9f)
				mProgress = Math.Min(0.9f, mProgress + 0.3f);
			else if (allowSceneActivation)
			{
				EngineHost.sLoads.Remove(this);
				EngineHost.LoadNow(mLevel);
				mProgress = 1f;
				mDone = true;
			}
		}
	}
}
