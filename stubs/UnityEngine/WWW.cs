// Stand-in for the Unity engine: web requests, answered in-process by the stand-in servers (there is no network).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> mFields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			mFields[fieldName] = value;
		}

		public void AddField(string fieldName, int i)
		{
			mFields[fieldName] = i.ToString();
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			mFields[fieldName] = Convert.ToBase64String(contents);
		}

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var p in mFields)
					sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(p.Key)).Append('=').Append(Uri.EscapeDataString(p.Value));
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string mUrl;
		readonly Dictionary<string, string> mFields;
		readonly int mFrame;
		bool mDone;
		string mText = "", mError;

		public WWW(string url) : this(url, (Dictionary<string, string>)null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form?.mFields)
		{
		}

		public WWW(string url, byte[] postData) : this(url, new Dictionary<string, string> { { "", postData == null ? "" : Encoding.UTF8.GetString(postData) } })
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

		public override bool keepWaiting
		{
			get { return !mDone; }
		}

		public string url { get { return mUrl; } }
		public bool isDone { get { return mDone; } }
		public float progress { get { return mDone ? 1f : 0f; } }
		public string error { get { return mError; } }
		public string text { get { return mDone ? mText : ""; } }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }

		public Texture2D texture
		{
			get { return new Texture2D(2, 2); }
		}

		public void Dispose()
		{
			EngineHost.sRequests.Remove(this);
		}
	}
}
