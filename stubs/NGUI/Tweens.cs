// Stand-in for the NGUI plug-in: tweeners (position, scale, alpha, rotation).
using UnityEngine;

public class UITweener : UIRealTime
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;
	float mFactor;
	float mDir = 1f;
	bool mBegun;
	float mWait;

	protected void Update()
	{
		float delta = ignoreTimeScale ? RealDelta() : Time.deltaTime;
		if (!mBegun)
		{
			mBegun = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= delta;
			return;
		}
		mFactor += (duration > 0f ? delta / duration : 1f) * mDir;
		if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDir = -mDir;
		}
		if (style == Style.Once && (mDir > 0f ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			// Finished: the callbacks may play it again.
			enabled = false;
			if (onFinished != null) onFinished(this);
			// With no eventReceiver the tween's own object gets the message (UITopBack, ResultWindow rely on it).
			GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
			// NGUI itself sends callWhenFinished only when eventReceiver is set, so the fallback
			// to the tween's own object is something this stub does and NGUI does not.
			if (!string.IsNullOrEmpty(callWhenFinished))
			{
				receiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = factor;
		if (method == Method.EaseIn) val = 1f - (float)System.Math.Sin(System.Math.PI * 0.5 * (1f - factor));
		else if (method == Method.EaseOut) val = (float)System.Math.Sin(System.Math.PI * 0.5 * factor);
		else if (method == Method.EaseInOut) val = factor - (float)(System.Math.Sin(2.0 * System.Math.PI * factor) / (2.0 * System.Math.PI));
		OnUpdate(val, isFinished);
	}

	protected virtual void OnUpdate(float factor, bool isFinished)
	{
	}

	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		RestartRealTime();
		enabled = true;
	}

	// Back to the start of the direction it plays in.
	public void Reset()
	{
		mBegun = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mBegun = false;
		comp.mFactor = 0f;
		comp.mDir = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	// Begin with no duration jumps to the end at once.
	protected void EndAtOnce()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}

	protected static float Mix(float a, float b, float f)
	{
		return a * (1f - f) + b * f;
	}

	protected static Vector3 Mix(Vector3 a, Vector3 b, float f)
	{
		return new Vector3(Mix(a.x, b.x, f), Mix(a.y, b.y, f), Mix(a.z, b.z, f));
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = Mix(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		comp.EndAtOnce();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = Mix(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		comp.EndAtOnce();
		return comp;
	}
}

// Fades the widgets on its object; alpha is kept here too when there are none.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mAlpha = 1f;

	public float alpha
	{
		get
		{
			UIWidget w = NGUITools.Find<UIWidget>(gameObject);
			return w != null ? w.alpha : mAlpha;
		}
		set
		{
			mAlpha = value;
			foreach (UIWidget w in GetComponents<UIWidget>()) w.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mix(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.EndAtOnce();
		return comp;
	}
}

// Euler angles from and to; use360 turns the long way when asked (225 degrees is not -135).
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool use360;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 end = to;
		if (!use360)
		{
			end.x = from.x + Turn(to.x - from.x);
			end.y = from.y + Turn(to.y - from.y);
			end.z = from.z + Turn(to.z - from.z);
		}
		transform.localRotation = Quaternion.Euler(Mix(from, end, factor));
	}

	static float Turn(float d)
	{
		d %= 360f;
		return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.EndAtOnce();
		return comp;
	}
}
