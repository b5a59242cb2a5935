// Stand-in for the NGUI plug-in: panels, grids, dragging, springs, UI camera and root.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;

	protected void Start()
	{
		Reposition();
	}

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Lays the (active) children out in cells, row by row, in child order or by name.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UITable : MonoBehaviour
{
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;
	UIPanel mPanel;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	UIDraggablePanel mPanel;

	// As in NGUI, the panel defaults to the nearest one among the parents.
	public UIDraggablePanel draggablePanel
	{
		get { if (mPanel == null) mPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); return mPanel; }
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
}

// Moves a panel to a target position, easing in at the given strength, then calls onFinished.
public class SpringPanel : UIRealTime
{
	public delegate void OnFinished();
	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	protected void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * RealDelta()));
		bool done = (after - target).sqrMagnitude < 0.0001f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
		if (panel != null)
		{
			panel.clipRange.x -= after.x - before.x;
			panel.clipRange.y -= after.y - before.y;
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}

public class UICamera : MonoBehaviour
{
	public int eventReceiverMask = -1;

	// What a tap does: the message reaches an active object unless a disabled button sits on it.
	public static bool Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (UIButton b in go.GetComponents<UIButton>())
		{
			if (!b.isEnabled) return false;
		}
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}

public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;
}

public static class NGUITools
{
	// Components already on objects; unlike GetComponent, these never add one.
	internal static T Find<T>(GameObject go) where T : Component
	{
		T[] list = go.GetComponents<T>();
		return list.Length > 0 ? list[0] : null;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = Find<T>(t.gameObject);
			if (c != null) return c;
		}
		return null;
	}
}

// Real-time steps for UI motion that goes on while the game is paused (timeScale 0).
public class UIRealTime : MonoBehaviour
{
	float mLast = -1f;

	protected virtual void OnEnable()
	{
		RestartRealTime();
	}

	protected void RestartRealTime()
	{
		mLast = -1f;
	}

	protected float RealDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLast < 0f ? 0f : now - mLast;
		mLast = now;
		return delta;
	}
}
