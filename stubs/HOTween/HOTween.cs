// Stand-in for the HOTween plug-in: property tweens run each frame by a hidden runner.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// This stub has only four ease types, while the real HOTween EaseType also has quad, cubic,
	/// elastic, bounce and other curves.
	/// </summary>
	public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine }
	public enum PathType { Linear, Curved }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> mProps = new List<KeyValuePair<string, object>>();
		internal List<bool> mRelative = new List<bool>();
		internal EaseType mEase = EaseType.Linear;
		internal GameObject mCompleteTarget;
		internal string mCompleteMethod;

		public TweenParms Prop(string propName, object endVal)
		{
			return Prop(propName, endVal, false);
		}

		public TweenParms Prop(string propName, object endVal, bool isRelative)
		{
			mProps.Add(new KeyValuePair<string, object>(propName, endVal));
			mRelative.Add(isRelative);
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			mEase = easeType;
			return this;
		}

		public TweenParms OnComplete(GameObject target, string methodName)
		{
			mCompleteTarget = target;
			mCompleteMethod = methodName;
			return this;
		}
	}

	// One running tween: each property goes from its value at the start to the end value (or by it).
	public class Tweener
	{
		internal object mTarget;
		float mDuration;
		float mElapsed;
		TweenParms mParms;
		PropertyInfo[] mInfos;
		object[] mStarts;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			mTarget = target;
			mDuration = duration;
			mParms = parms;
			int n = parms.mProps.Count;
			mInfos = new PropertyInfo[n];
			mStarts = new object[n];
			for (int i = 0; i < n; ++i)
			{
				mInfos[i] = target.GetType().GetProperty(parms.mProps[i].Key);
				mStarts[i] = mInfos[i].GetValue(target, null);
			}
		}

		// Returns true once finished.
		internal bool Step(float delta)
		{
			mElapsed += delta;
			float t = mDuration > 0f ? Mathf.Clamp01(mElapsed / mDuration) : 1f;
			float e = t >= 1f ? 1f : Ease(mParms.mEase, t);
			for (int i = 0; i < mInfos.Length; ++i)
			{
				mInfos[i].SetValue(mTarget, Value(mStarts[i], mParms.mProps[i].Value, mParms.mRelative[i], e), null);
			}
			return t >= 1f;
		}

		internal void Complete()
		{
			if (mParms.mCompleteTarget != null && !string.IsNullOrEmpty(mParms.mCompleteMethod))
			{
				mParms.mCompleteTarget.SendMessage(mParms.mCompleteMethod, SendMessageOptions.DontRequireReceiver);
			}
		}

		static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
			case EaseType.EaseInSine: return 1f - (float)Math.Cos(t * Math.PI * 0.5);
			case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI * 0.5);
			case EaseType.EaseInOutSine: return 0.5f - 0.5f * (float)Math.Cos(t * Math.PI);
			}
			return t;
		}

		/// <summary>
		/// End values other than float, Vector3, rotations and paths are not handled here, unlike
		/// the real plug-in, which also tweens types such as Color and Vector2.
		/// </summary>
		static object Value(object start, object end, bool relative, float e)
		{
			Plugins.PlugVector3Path path = end as Plugins.PlugVector3Path;
			if (path != null) return path.GetPoint(e);
			if (end is float)
			{
				float s = (float)start, v = (float)end;
				return e >= 1f ? (relative ? s + v : v) : s + (relative ? v : v - s) * e;
			}
			Vector3 to = (Vector3)end;
			if (start is Quaternion)
			{
				// Rotations are tweened by Euler angles, so 720 turns twice.
				Vector3 from = ((Quaternion)start).eulerAngles;
				return Quaternion.Euler(Vector3.Lerp(from, relative ? from + to : to, e));
			}
			Vector3 a = (Vector3)start;
			return e >= 1f && !relative ? to : Vector3.Lerp(a, relative ? a + to : to, e);
		}
	}

	public class HOTween : MonoBehaviour
	{
		static HOTween mRunner;
		static List<Tweener> mTweens = new List<Tweener>();

		/// <summary>
		/// The three flags are ignored, and the runner is always kept across scenes; in the real
		/// plug-in they decide that, rename its object to count the tweens and switch on the
		/// overwrite manager.
		/// </summary>
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
		{
			if (mRunner != null) return;
			GameObject go = new GameObject("HOTween");
			DontDestroyOnLoad(go);
			mRunner = go.AddComponent<HOTween>();
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Init(true, false, false);
			Tweener tween = new Tweener(target, duration, parms);
			mTweens.Add(tween);
			return tween;
		}

		public static int Kill(object target)
		{
			return mTweens.RemoveAll(t => t.mTarget == target);
		}

		protected void Update()
		{
			foreach (Tweener t in mTweens.ToArray())
			{
				if (!mTweens.Contains(t)) continue;
				UnityEngine.Object o = t.mTarget as UnityEngine.Object;
				if ((object)o != null && o == null)
				{
					mTweens.Remove(t);
				}
				else if (t.Step(Time.deltaTime))
				{
					mTweens.Remove(t);
					t.Complete();
				}
			}
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	// A path through the points; Curved is taken as straight lines between them, at even speed.
	public class PlugVector3Path
	{
		Vector3[] mPath;

		public PlugVector3Path(Vector3[] path, PathType pathType)
		{
			mPath = path;
		}

		internal Vector3 GetPoint(float e)
		{
			float total = 0f;
			for (int i = 1; i < mPath.Length; ++i) total += Vector3.Distance(mPath[i - 1], mPath[i]);
			float left = Mathf.Clamp01(e) * total;
			for (int i = 1; i < mPath.Length; ++i)
			{
				float len = Vector3.Distance(mPath[i - 1], mPath[i]);
				if (e < 1f && left <= len && len > 0f) return Vector3.Lerp(mPath[i - 1], mPath[i], left / len);
				left -= len;
			}
			return mPath[mPath.Length - 1];
		}
	}
}
