// Stand-in for the Unity engine: game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Game objects, components and transforms that register with EngineHost, which sends the
	/// lifecycle calls when activity or parenting changes.
	/// </summary>
	public enum SendMessageOptions
	{
		RequireReceiver, DontRequireReceiver
	}

	public enum Space
	{
		World, Self
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mBlank;
		internal bool mKeep;
		internal bool mPrefab;
		Transform mTransform;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
			EngineHost.Refresh(this);
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			mActiveSelf = active;
			mTransform = new Transform();
			Attach(mTransform);
			EngineHost.Register(this);
		}

		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour mb)
				EngineHost.Register(mb);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && !mPrefab && !mDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
				return;
			mActiveSelf = value;
			EngineHost.Refresh(this);
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
				return mTransform;
			var c = (Component)Activator.CreateInstance(type, true);
			if (mBlank)
				Deserialize(c);
			Attach(c);
			EngineHost.Refresh(this);
			return c;
		}

		// The component class by its name (Unity 4); null when no class has that name.
		public Component AddComponent(string className)
		{
			foreach (System.Reflection.Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(GameObject).Assembly).Assemblies)
			{
				foreach (Type t in a.GetTypes())
				{
					if (t.Name == className && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
						return AddComponent(t);
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c) && !c.mDestroyed)
					return c;
			}
			// On a blank object, asking for a missing concrete component adds one, unlike Unity,
			// where GetComponent returns null when the object has none.
			if (mBlank && !type.IsAbstract && !type.IsInterface && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
				return AddComponent(type);
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
			{
				if (c.GetType().Name == type && !c.mDestroyed)
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in mComponents)
			{
				if (c is T t && !c.mDestroyed)
					list.Add(t);
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in mTransform.Walk())
			{
				if (!includeInactive && !go.activeInHierarchy)
					continue;
				foreach (Component c in go.mComponents)
				{
					if (c is T t && !c.mDestroyed)
						list.Add(t);
				}
			}
			return list.ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Finds the object at a name or path; what no code made is made here, as the scene held it.
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			// Unlike Unity, which finds only active objects, FindPath falls back to the first
			// inactive match when no active one has the path.
			GameObject found = EngineHost.FindPath(name.TrimStart('/'));
			if (found != null)
				return found;
			int slash = name.LastIndexOf('/');
			var go = new GameObject(name.Substring(slash + 1), true);
			go.mBlank = true;
			if (slash > 0)
				go.transform.SetParentRaw(Find(name.Substring(0, slash)).transform);
			EngineHost.Refresh(go);
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject?.transform; }
		}

		public override string name
		{
			get { return mGameObject != null ? mGameObject.name : base.name; }
			set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return mGameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return mGameObject.GetComponents<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			mGameObject.SendMessage(methodName, value, options);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = mParent != null ? mParent.lossyScale : Vector3.one;
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.Refresh(gameObject);
		}

		internal void SetParentRaw(Transform p)
		{
			if (mParent != null)
				mParent.mChildren.Remove(this);
			mParent = p;
			if (p != null)
				p.mChildren.Add(this);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Transform root
		{
			get { return mParent == null ? this : mParent.root; }
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(mChildren).GetEnumerator();
		}

		internal IEnumerable<GameObject> Walk()
		{
			yield return gameObject;
			foreach (Transform c in mChildren.ToArray())
			{
				foreach (GameObject go in c.Walk())
					yield return go;
			}
		}

		// Finds a child by name or path; a child no code made is made here, as the scene held it.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.mChildren)
				{
					if (c.name == part && (next == null || (!next.gameObject.activeSelf && c.gameObject.activeSelf)))
						next = c;
				}
				// Unity's Transform.Find returns null for a missing child; here a blank child is
				// created instead.
				if (next == null)
				{
					var go = new GameObject(part, true);
					go.mBlank = true;
					go.transform.SetParentRaw(t);
					EngineHost.Refresh(go);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return mLocalRotation; }
			set { mLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		/// <summary>
		/// Getter only in this stub; Unity's localEulerAngles can also be set.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return mLocalRotation.eulerAngles; }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, mLocalPosition); }
			set
			{
				if (mParent == null)
				{
					mLocalPosition = value;
					return;
				}
				Vector3 v = Quaternion.Inverse(mParent.rotation) * (value - mParent.position), s = mParent.lossyScale;
				mLocalPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		/// <summary>
		/// Getter only in this stub; Unity's eulerAngles can also be set.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				mLocalRotation = mLocalRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
