// Stand-in for the Unity engine: simulated time and the debug console.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 1f / 30f;
		internal static double sTime, sRealTime, sLevelStart;
		internal static float sDeltaTime;
		internal static int sFrameCount;

		public static float timeScale = 1f;

		public static float deltaTime
		{
			get { return sDeltaTime; }
		}

		public static float fixedDeltaTime = 0.02f;

		public static float timeSinceLevelLoad
		{
			get { return (float)(sTime - sLevelStart); }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)sRealTime; }
		}

		public static int frameCount
		{
			get { return sFrameCount; }
		}

		internal static void Reset()
		{
			sTime = sRealTime = sLevelStart = 0;
			sDeltaTime = 0f;
			sFrameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}

		internal static void Advance()
		{
			sFrameCount++;
			sDeltaTime = Step * timeScale;
			sTime += sDeltaTime;
			sRealTime += Step;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f)
		{
		}
	}
}
