// Stand-in for the iTween plug-in: RotateAdd (a component that turns its object, then reports) and iTweenPath.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable mArgs;
	Vector3 mStart;
	Vector3 mAmount;
	float mTime;
	float mDelay;
	float mElapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Turns the object by "amount" (Euler degrees) over "time" seconds of game time; it ends exactly
	// at the start plus the amount, then "oncomplete" is sent to "oncompletetarget" (the object itself if none).
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mArgs = args;
		tween.mAmount = (Vector3)args["amount"];
		tween.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.mDelay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.mStart = target.transform.localEulerAngles;
	}

	protected void Update()
	{
		mElapsed += Time.deltaTime;
		float t = mElapsed - mDelay;
		if (t <= 0f) return;
		if (t < mTime)
		{
			// easeOutExpo, the plug-in's default
			float e = 1f - (float)Math.Pow(2.0, -10.0 * t / mTime);
			transform.localRotation = Quaternion.Euler(mStart + mAmount * e);
			return;
		}
		transform.localRotation = Quaternion.Euler(mStart + mAmount);
		Destroy(this);
		string method = mArgs["oncomplete"] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = mArgs["oncompletetarget"] as GameObject;
		if (receiver == null) receiver = gameObject;
		receiver.SendMessage(method, mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}

public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
}
