using UnityEngine;

public class PlatformInfo {

		public static bool IsAvailablePlatform { 
			get { 
			#if (UNITY_ANDROID || UNITY_IOS || UNITY_WSA || UNITY_WSA_10_0)
			return true;
			#else
			return false;
			#endif
			}
		}

		public static string GetPlatform() {
			#if (UNITY_ANDROID)
			return "Android";
			#elif (UNITY_IOS)
			return "iOS";
			#elif (UNITY_WSA || UNITY_WSA_10_0)
			return "WindowsUWP";
			#else
			return "None";
			#endif
		}

}
