/*
 * Shared network helpers. They keep a server clock as an offset from local time, show a dialog for
 * each failed result code, and look up the server address and patch root in a key=value text map.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;

public static class NetUtil
{
	/// <summary>
	/// Both bases start equal, so until serverTime is set its getter returns DateTime.Now.
	/// </summary>
	static DateTime serverBaseTime = new DateTime(2000, 1, 1);
	static DateTime clientBaseTime = new DateTime(2000, 1, 1);

	/// <summary>
	/// The setter records a server time and the local moment it arrived, and the getter adds the
	/// local time elapsed since then. For example, if it is set to 12:00 when the local clock reads
	/// 09:00, it returns 12:05 at local 09:05.
	/// </summary>
	public static DateTime serverTime
	{
		get
		{
			TimeSpan ts = DateTime.Now - clientBaseTime;
			return serverBaseTime + ts;
		}

		set
		{
			serverBaseTime = value;
			clientBaseTime = DateTime.Now;
		}
	}

	public enum ErrorLevel
	{
		Soft,
		Critical
	}

	static System.Action GenericFailAction;
	static System.Action CriticalActionAfterDialog;

	/// <summary>
	/// When the result counts as success, returns false and does nothing. Otherwise it hides the
	/// request window, shows one dialog and returns true. Critical always uses the generic text and
	/// loads the RetourToGate scene on confirm, ahead of the code-specific branches.
	/// </summary>
	public static bool HandleFailed(ProtocolID protocolId, short result, ErrorLevel errorLevel = ErrorLevel.Soft)
	{
		if (Failed(result))
		{
			if(NetReqWindow.Self != null) NetReqWindow.Self.Hide();
		
			string retStr = ResultToString(result);

			if (errorLevel == ErrorLevel.Critical)
			{
				SysDlg_OK.Push(
					"错误的请求。\n\n" + retStr,
					"系统通知",
					"确认",
					()=>Application.LoadLevel("RetourToGate"));
			}
			else if(result == (short)Protocol.Result.FortunePointNotEnough)
			{
				 SysDlg_OK.Push("幸运点数不足。","系统通知", "确认");
			}
			else if (result == -121)
			{
				SysDlg_OK.Push("对方的游戏好友人数已经达到上限。\n无法添加好友。", "系统通知", "确认");
			}
			else if (result == -20)
			{
				SysDlg_OK.Push("游戏好友人数已经达到上限。\n无法添加好友。", "系统通知", "确认");
			}
			else if (result == -132)
			{
				SysDlg_OK.Push("今天已经发送了太多的KakaoTalk信息。\n无法继续发送信息。\t", "系统通知", "确认");
			}
			else if (result == -124)
			{
				SysDlg_OK.Push(StringTable.Get(95), "系统通知", "确认");
			}
			else if (result == 50)
			{
				SysDlg_OK.Push(
					"游戏结果值不正常。\n当前状况已保存，\n并发送至客服。\t",
					"系统通知",
					"确认",
					()=>{
						if(Application.loadedLevelName == "InGame")
						{
							InGameManager.Self.GoOutGame(true);
						}
					}
				);
			}
			else
			{
				// The fallback dialog shows the negated code and puts the protocol ID in its
				// title.
				SysDlg_OK.Push(
					"错误的请求。\n\n" + retStr,
					string.Format("系统通知 ({0})", protocolId),
					"确认" 
				);
			}

			return true;
		}

		return false;
	}

	public static bool HandleFailedAsCritical(ProtocolID protocolId, short result)
	{
		return HandleFailed(protocolId, result, ErrorLevel.Critical);
	}


	/// <summary>
	/// Unavailable counts as success, so it never raises a dialog.
	/// </summary>
	public static bool Succeeded(short result)
	{
		return (result == (short)Protocol.Result.Success || result == (short)Protocol.Result.Unavailable);
	}

	public static bool Failed(short result)
	{
		return !Succeeded(result);
	}

	/// <summary>
	/// Negates the code for display, so -121 gives "(121)"; the two success codes give an empty
	/// string.
	/// </summary>
	public static string ResultToString(short result)
	{
		string retStr = string.Empty;

		if (result != (short)Protocol.Result.Success &&
			result != (short)Protocol.Result.Unavailable)
		{
			if (retStr.Length > 0)
				retStr += " ";

			retStr += string.Format("({0})", -result);	
		}

		return retStr;
	}

	/// <summary>
	/// Looks for the line whose key is "platform.build" in lower case, so "android.live='abc'"
	/// returns abc. Blank lines and lines starting with ';' or '//' are skipped, and the first
	/// match wins. The key before '=' is compared untrimmed, and one pair of matching quotes is
	/// stripped from the trimmed value. Returns an empty string when no line matches.
	/// </summary>
	public static string ResolveServerAddr(string addrMap, string platformName, string buildName)
	{
		string keyToFind = string.Format("{0}.{1}", platformName.ToLower(), buildName.ToLower());

		TextReader tr = new StringReader(addrMap);

		for ( ; ; )
		{
			string item = tr.ReadLine();

			if (item == null)
				break;

			item = item.Trim();

			if (item.Length == 0 || item.StartsWith(";") || item.StartsWith("//"))
				continue;

			int idx = item.IndexOf('=');
			if(idx != -1)
			{
				string k =  item.Substring(0, idx);
				if(k.ToLower() == keyToFind)
				{
					string v = item.Substring(idx+1).Trim();

					if(v.Length>=2)
					{
						if(v.StartsWith("\"") && v.EndsWith("\""))
						{
							v = v.Substring(1,v.Length-2);
						}
						else if(v.StartsWith("'") && v.EndsWith("'"))
						{
							v = v.Substring(1,v.Length-2);
						}
					}
					return v;
				}
			}
		}

		return String.Empty;
	}

	/// <summary>
	/// Parses the same way with the key suffix ".patchroot", and falls back to
	/// BuiltInfo.BuildTypeName when no line matches.
	/// </summary>
	public static string ResolvePatchRoot(string addrMap, string platformName, string buildName)
	{
		string keyToFind = string.Format("{0}.{1}.patchroot", platformName.ToLower(), buildName.ToLower());

		TextReader tr = new StringReader(addrMap);

		for (; ; )
		{
			string item = tr.ReadLine();

			if (item == null)
				break;

			item = item.Trim();

			if (item.Length == 0 || item.StartsWith(";") || item.StartsWith("//"))
				continue;

			int idx = item.IndexOf('=');
			if (idx != -1)
			{
				string k = item.Substring(0, idx);
				if (k.ToLower() == keyToFind)
				{
					string v = item.Substring(idx + 1).Trim();

					if (v.Length >= 2)
					{
						if (v.StartsWith("\"") && v.EndsWith("\""))
						{
							v = v.Substring(1, v.Length - 2);
						}
						else if (v.StartsWith("'") && v.EndsWith("'"))
						{
							v = v.Substring(1, v.Length - 2);
						}
					}
					return v;
				}
			}
		}

		return BuiltInfo.BuildTypeName;
	}
}
