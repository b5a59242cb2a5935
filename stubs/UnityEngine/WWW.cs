// Stand-in for the Unity engine: web requests, answered in-process by the stand-in servers (there is no network).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> mFields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			mFields[fieldName] = value;
		}
	}

	public class WWW
	{
		readonly string mUrl;
		readonly Dictionary<string, string> mFields;
		readonly int mFrame;
		internal bool mDone;
		string mText = "", mError;

		public WWW(string url) : this(url, (Dictionary<string, string>)null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form?.mFields)
		{
		}

		WWW(string url, Dictionary<string, string> fields)
		{
			mUrl = url;
			mFields = fields == null ? new Dictionary<string, string>() : new Dictionary<string, string>(fields);
			mFrame = Time.frameCount;
			EngineHost.sRequests.Add(this);
		}

		// Completes on the frame after the request was made.
		internal void Complete()
		{
			if (Time.frameCount <= mFrame)
				return;
			EngineHost.sRequests.Remove(this);
			var server = EngineHost.Server(mUrl);
			string reply = null;
			if (server == null)
				mError = "no network";
			else
			{
				try
				{
					reply = server(mUrl, mFields);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				if (reply == null)
					mError = "500 Internal Server Error";
			}
			mText = reply ?? "";
			mDone = true;
		}

		public string error { get { return mError; } }
		public string text { get { return mText; } }

		public Texture2D texture
		{
			get { return new Texture2D(2, 2); }
		}
	}
}
