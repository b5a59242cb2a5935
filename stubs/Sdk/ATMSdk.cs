// Stands in for the sign-in, analytics and community SDK: signed in from the start as this device's user, it logs that user into the game's server and prints analytics events and the community page.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ATMSdk : MonoBehaviour
{
	static ATMSdk instance;

	public static ATMSdk Instance
	{
		get
		{
			if (instance == null)
				new GameObject("ATMSdk").AddComponent<ATMSdk>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool mIsLoginDown = true;

	// The device is known by its data folder.
	string DeviceUser()
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath)));
	}

	// Logs the signed-in user into the game's server; the reply goes to GameGate.LoginConnectionFinc, as the SDK's message to Unity.
	public void UserLogin()
	{
		mIsLoginDown = true;
		StartCoroutine(Login());
	}

	IEnumerator Login()
	{
		WWWForm form = new WWWForm();
		form.AddField("sdkUid", DeviceUser());
		WWW www = new WWW(GameServer.Url + "login", form);
		yield return www;
		GameObject.Find("GameGate").SendMessage("LoginConnectionFinc", www.error == null ? www.text : null);
	}

	// There is no one to tap the login buttons: the user signs in again at once.
	public void showButtons()
	{
		Debug.Log("[sdk] login buttons shown, signing in as " + DeviceUser());
		mIsLoginDown = true;
	}

	public void onEvent(string id)
	{
		Debug.Log("[analytics] " + id);
	}

	public void onEvent(string id, string param)
	{
		Debug.Log("[analytics] " + id + " " + param);
	}

	public void showKTPlay()
	{
		Debug.Log("[community] the community page opens");
	}
}
