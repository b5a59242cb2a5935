// Stand-in for the NGUI plug-in: buttons, slider, checkbox, input and event listener.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
}

public class UIButton : UIButtonColor
{
	bool mIsEnabled = true;

	// A disabled button takes no clicks (see UICamera.Notify).
	public bool isEnabled
	{
		get { return mIsEnabled; }
		// Only the flag is stored here, while NGUI's setter also enables or disables the collider
		// and updates the button's colour.
		set { mIsEnabled = value; }
	}
}

public class UISlider : MonoBehaviour
{
	Transform mForeground;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		// NGUI also resizes the foreground and notifies listeners; this stub only clamps.
		set { mValue = Mathf.Clamp01(value); }
	}

	public Transform foreground
	{
		get { if (mForeground == null) mForeground = transform.Find("Foreground"); return mForeground; }
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;
	bool mAwake;

	protected void Awake()
	{
		if (!mAwake) mChecked = startsChecked;
		mAwake = true;
	}

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			bool changed = mChecked != value;
			mChecked = value;
			mAwake = true;
			if (changed && eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	protected void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; if (label != null) label.text = mText; }
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	protected void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
