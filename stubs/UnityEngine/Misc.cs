// Stand-in for the Unity engine: cameras, renderers, screen, input, audio and device settings.

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, Menu = 319
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in EngineHost.AllObjects)
				{
					if (!go.activeInHierarchy)
						continue;
					foreach (Camera c in go.GetComponents<Camera>())
					{
						if (!c.enabled)
							continue;
						// Unity matches only the MainCamera tag and gives null otherwise; this
						// stub also matches the name, then any enabled camera.
						if (go.tag == "MainCamera" || go.name == "Main Camera")
							return c;
						first = first ?? c;
					}
				}
				return first;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial;
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
		public static int masterTextureLimit;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.sKeys.Contains(key);
		}
	}
}
