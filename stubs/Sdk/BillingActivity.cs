// Stand-in for the game's Android activity and its billing SDK: a charge is answered unpaid unless a test set PayNext.
using System;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;

public class BillingActivity : AndroidJavaObject
{
	public static readonly BillingActivity Current = new BillingActivity();

	// Set only by a test's own call: the next charge is paid, then it resets.
	public static bool PayNext;

	BillingActivity() : base("com.unity3d.player.UnityPlayer.currentActivity")
	{
	}

	// charge(price, paycode, paycode_lt, paycode_dx, orderid, count, desc) answers SRPayManager.PayCallBack
	// as the SDK does through UnitySendMessage: "paycode|type" when paid, "0" when not.
	public override void Call(string methodName, params object[] args)
	{
		base.Call(methodName, args);
		if (methodName != "charge") return;
		string result = PayNext ? args[1] + "|1" : "0";
		PayNext = false;
		Debug.Log("Billing: charge " + args[1] + (result == "0" ? " not paid" : " paid"));
		GameObject payManager = PayManagerObject();
		if (payManager != null) payManager.SendMessage("PayCallBack", result);
	}

	static GameObject PayManagerObject()
	{
		// The game of this launch: the one loaded beside this stand-in.
		foreach (Assembly a in AssemblyLoadContext.GetLoadContext(typeof(BillingActivity).Assembly).Assemblies)
		{
			Type t = a.GetType("SRPayManager");
			if (t == null) continue;
			Component c = t.GetProperty("Instance").GetValue(null, null) as Component;
			return c != null ? c.gameObject : null;
		}
		return null;
	}
}
