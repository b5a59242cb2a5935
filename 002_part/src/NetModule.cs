/*
 * Tracks outgoing requests and routes each response back to the delegate or GameObject that asked
 * for it. The handler-taking Request overloads send through RequestImpl, which a subclass
 * overrides to send and return a packet index. When a handler is given, they queue a RequestItem
 * keyed by that index. EnqueueResponse first updates NetConn state for handshake, auth and my-info
 * responses, then calls Process. Process finds the first queued item with the response's index,
 * dispatches it, removes it and tells the parent NetConn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using NFUN;

public class NetModule : MonoBehaviour {
	public class RequestItem {
		public RequestItem(Protocol.Protocol request, uint packetIndex, NetConn.HandlerFunc action) {
			this.request = request;
			this.packetIndex = packetIndex;
			this.action = action;
			// A delegate to a static method has a null Target, so this stays false for it and
			// Dispatch calls it without the Target check.
			this.actionIsMethod = (action.Target != null);
		}
		
		public RequestItem(Protocol.Protocol request, uint packetIndex, GameObject go, string methodName) {
			this.request = request;
			this.packetIndex = packetIndex;
			this.go = go;
			this.methodName = methodName;
		}
		
		public Protocol.Protocol request;
		public uint packetIndex;
		public bool actionIsMethod;
		public NetConn.HandlerFunc action;
		public GameObject go;
		public string methodName;
         
		/// <summary>
		/// A delegate is preferred over the GameObject. Handler exceptions are caught and logged
		/// here, so Process still removes the item afterwards.
		/// </summary>
		public void Dispatch(ReqAndRes rar) {
            if (action != null) {
                if (actionIsMethod == true) {
                	// action.Target 이 null 이면 invoke시 exception 발생합니다.
                    if (action.Target != null)
                    {
                        try
                        {
                            action(rar);
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogWarning(string.Format("Request dispatching exception: {0}\n\nCallstack : {1}", e.ToString(), e.StackTrace));
                        }
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("action.Target is null ({0})",rar.Req.ProtocolID));    
                    }
                } else {
                    try
                    {
                        action(rar);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogWarning(string.Format("Request dispatching exception: {0}\n\nCallstack : {1}", e.ToString(), e.StackTrace));
                    }
                }
            } else if (go != null) {
            	try
            	{
            		// An empty name falls back to OnNetResponse with DontRequireReceiver, so a
            		// GameObject without that method is skipped quietly. A named method uses
            		// SendMessage's default options, which require a receiver.
            		if (string.IsNullOrEmpty(methodName) == true)
            			go.SendMessage("OnNetResponse", rar, SendMessageOptions.DontRequireReceiver);
            		else
            			go.SendMessage(methodName, rar);
            	}
            	catch (System.Exception e)
            	{
            		Debug.LogWarning(string.Format("Request dispatching exception: {0}\n\nCallstack : {1}", e.ToString(), e.StackTrace));
            	}
            } else {
            	Debug.LogWarning(string.Format("dispatcher GameObject is null ({0})",rar.Req.ProtocolID));
            }
		}
	}

	public NetConn parent;
	private float responseDelay;

	/// <summary>
	/// Pending items in send order, searched linearly by IndexOf.
	/// </summary>
	private List<RequestItem> requestQueue = new List<RequestItem>();
	private List<ReqAndRes> responseQueue = new List<ReqAndRes>();

	public virtual void InitModule(NetConn parent) {
		this.parent = parent;
	}
	
	public uint Request(ReqAndRes rar) {
		return RequestImpl(rar);
	}
	
	/// <summary>
	/// A null dispatcher still sends the request, but nothing is queued, so its response finds no
	/// item in Process.
	/// </summary>
	public uint Request(Protocol.Protocol req, GameObject dispatcher, string dispatcherMethodName, bool alone) {
		uint packetIndex = this.RequestImpl(req, alone);
		if (dispatcher != null) requestQueue.Add(new RequestItem(req, packetIndex, dispatcher, dispatcherMethodName));
		RequestHook(req);
		return packetIndex;
	}
	
	public uint Request(Protocol.Protocol req, NetConn.HandlerFunc action, bool alone) {
		uint packetIndex = this.RequestImpl(req, alone);
		if (action != null) requestQueue.Add(new RequestItem(req, packetIndex, action));
		RequestHook(req);
		return packetIndex;
	}
	
	private void RequestHook(Protocol.Protocol req) {
	}
	
	/// <summary>
	/// These base versions only log an error and return 0, so a subclass must override both for
	/// requests to go out.
	/// </summary>
	public virtual uint RequestImpl(ReqAndRes rar) {
		Debug.LogError("Do not call this function, must override this function");
		return 0;
	}
	
	public virtual uint RequestImpl(Protocol.Protocol req, bool alone) {
		Debug.LogError("Do not call this function, must override this function");
		return 0;
	}
	
	/// <summary>
	/// Returns true only when a queued item matched and was dispatched. A failure during lookup or
	/// removal goes to OnDispatchError, and the method returns false.
	/// </summary>
	public bool Process(ReqAndRes rar) {
		bool hasDispatched = false;
		try {
            int index = IndexOf(rar.Index);
			if (index != -1) {
				RequestItem r = requestQueue[index];
				r.Dispatch(rar);
				
				requestQueue.RemoveAt(index);
				hasDispatched = true;
			}
		} catch (Exception e) {
			parent.OnDispatchError(e.ToString());
		}
		
		if (hasDispatched == true) {
			// Called outside the try and only after the item was removed.
			parent.OnResponse(rar);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// First match wins. If two items share index 0, the earlier one is served first, and the later
	/// one waits for the next response with index 0.
	/// </summary>
	private int IndexOf(uint packetIndex) {
		int length = requestQueue.Count;
		for (int i=0; i<length; ++i) {
			RequestItem r = requestQueue[i];
			
			if (r.packetIndex == packetIndex)
				return i;
		}
		return -1;
	}

	public void EnqueueResponse(ReqAndRes rar) {

        if (rar.Res.ProtocolID == ProtocolID.HandShakeRes)
        {
            HandShakeRes res = (HandShakeRes)rar.Res;
            
            parent.OnHandShaked(res.VersionOK);

        }
        else if (rar.Res.ProtocolID == ProtocolID.AuthRes)
        {
            AuthRes res = rar.Res as AuthRes;

            // These static fields are set before Process, so a handler dispatched for this
            // response already sees the new values.
            NetConn.mySuid   = res.Suid;
            NetConn.couponNo = res.coupon_no;

            parent.OnAuthenticated();
        }
        else if (rar.Res.ProtocolID == ProtocolID.MyInfoRes)
        {
            MyInfoRes  res = (MyInfoRes)rar.Res;
            NetConn.myNickname = res.myInfo.Nickname;
        }

        // Runs for every response, including the three above, so a queued handler for them still
        // fires after the state update.
        Process(rar);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	protected virtual void Update() {
	}
}
