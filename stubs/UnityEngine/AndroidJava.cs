// Stand-in for Unity's Android bridge: there is no Android; the UnityPlayer's currentActivity is the billing SDK stand-in.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string mClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className;
		}

		// Java calls only print what was asked.
		public virtual void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + mClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public virtual T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + mClassName + "." + fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public override T GetStatic<T>(string fieldName)
		{
			if (mClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && BillingActivity.Current is T)
			{
				return (T)(object)BillingActivity.Current;
			}
			return base.GetStatic<T>(fieldName);
		}
	}
}
