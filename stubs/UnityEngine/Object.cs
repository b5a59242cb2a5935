// Stand-in for the Unity engine: the base object, its null semantics, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class Object
	{
		static int sNextId;
		int mId = ++sNextId;
		string mName = "";
		internal bool mDestroyed;
		public HideFlags hideFlags;

		public virtual string name
		{
			// In this stub the name of a destroyed object can still be read; Unity throws
			// MissingReferenceException.
			get { return mName; }
			set { mName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : o == null && mDestroyed;
		}

		public override int GetHashCode()
		{
			return mId;
		}

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b))
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static Object Instantiate(Object original)
		{
			if (!Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.mId = ++sNextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(go, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			}
			EngineHost.Refresh(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name, src.mActiveSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.mBlank = src.mBlank;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = copy;
				dst.Attach(copy);
			}
			foreach (Transform child in src.transform)
				CloneTree(child.gameObject, map).transform.SetParentRaw(dst.transform);
			return dst;
		}

		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly sEngine = typeof(Object).Assembly;

		// Engine and plug-in stand-ins copy all their state; game components copy what Unity serializes.
		static FieldInfo[] Fields(Type type)
		{
			if (sFields.TryGetValue(type, out var list))
				return list;
			var fields = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == sEngine || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)))
						fields.Add(f);
				}
			}
			return sFields[type] = fields.ToArray();
		}

		// A component of a scene object or prefab comes from Unity's serializer: its serialized strings, arrays, lists
		// and [Serializable] objects are never null.
		internal static void Deserialize(Component c)
		{
			if (c.GetType().Assembly == sEngine)
				return;
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || !(t.IsArray || t == typeof(string) || t.IsGenericType || SerializableClass(t)))
					continue;
				f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t == typeof(string) ? "" : Activator.CreateInstance(t, true));
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && !t.IsGenericType) || SerializableClass(t);
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			var b = src as Behaviour;
			if (b != null)
				((Behaviour)dst).mEnabled = b.mEnabled;
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, Remap(f.GetValue(src), map, 0));
		}

		static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// Unity copies serialized values: arrays, lists and [Serializable] classes are copied (up to 7 deep), references into the clone re-pointed.
		static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 7)
				return value;
			if (SerializableClass(value.GetType()))
			{
				object copy = sMemberwiseClone.Invoke(value, null);
				foreach (FieldInfo f in Fields(value.GetType()))
					f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
				return copy;
			}
			if (value is Object o)
				return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(copy.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map, depth + 1));
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj))
				EngineHost.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (Alive(obj))
				EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.mKeep = true;
		}
	}
}
