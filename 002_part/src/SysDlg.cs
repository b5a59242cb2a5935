using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// System dialog kept across scenes. Pushed dialogs queue and show one at a time; a tapped button
/// sends its method (OnOk, OnYes, OnNo) to the dialog's object, which closes it and runs the
/// button's callback. A timeout above zero answers with its TimeoutAction after that many seconds.
/// </summary>
public class SysDlg : MonoBehaviour
{
	public enum TimeoutAction
	{
		Yes,
		No,
	}

	static List<SysDlg> mQueue = new List<SysDlg>();

	Action mOnYes;
	Action mOnNo;
	float mTimeout;
	TimeoutAction mTimeoutAction;
	float mShownTime;

	public static bool IsPushedAny
	{
		get
		{
			mQueue.RemoveAll(d => d == null);
			return mQueue.Count > 0;
		}
	}

	protected static void Push<T>(string text, string title, string[] buttons, Action onYes, Action onNo, float timeout, TimeoutAction timeoutAction) where T : SysDlg
	{
		GameObject go = new GameObject(typeof(T).Name);
		DontDestroyOnLoad(go);
		AddLabel(go, "Title", title);
		AddLabel(go, "Text", text);
		for (int i = 0; i < buttons.Length; i += 2)
			AddLabel(go, buttons[i], buttons[i + 1]);

		SysDlg dlg = go.AddComponent<T>();
		dlg.mOnYes = onYes;
		dlg.mOnNo = onNo;
		dlg.mTimeout = timeout;
		dlg.mTimeoutAction = timeoutAction;

		mQueue.RemoveAll(d => d == null);
		mQueue.Add(dlg);
		if (mQueue.Count == 1)
			dlg.mShownTime = Time.realtimeSinceStartup;
		else
			go.SetActive(false);

		Debug.Log(string.Format("[{0}] {1}: {2}", go.name, title, text));
	}

	static void AddLabel(GameObject parent, string name, string text)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.AddComponent<UILabel>().text = text;
	}

	protected void Answer(bool yes)
	{
		if (!mQueue.Remove(this))
			return;

		gameObject.SetActive(false);
		Destroy(gameObject);
		if (mQueue.Count > 0)
		{
			mQueue[0].mShownTime = Time.realtimeSinceStartup;
			mQueue[0].gameObject.SetActive(true);
		}

		Action action = yes ? mOnYes : mOnNo;
		if (action != null)
			action();
	}

	void Update()
	{
		if (mTimeout > 0f && Time.realtimeSinceStartup - mShownTime >= mTimeout)
			Answer(mTimeoutAction == TimeoutAction.Yes);
	}
}
