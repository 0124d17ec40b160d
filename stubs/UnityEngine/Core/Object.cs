// Stand-in for the Unity engine: Object, the base of every engine object (names, fake null, destroy, instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		readonly int m_InstanceId = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public int GetInstanceID() { return m_InstanceId; }

		public override int GetHashCode() { return m_InstanceId; }

		public override bool Equals(object other) { return this == (other as Object) && (other == null || other is Object); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !Alive(a), bNull = !Alive(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			Player.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!Alive(obj)) return;
			Player.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For a child object this marks its root, so the whole hierarchy survives the next
			// scene load, whereas Unity only logs a warning when the object is not a root.
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Player.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
					if (c is T t && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled)) return t;
			}
			return null;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null, false); }

		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, null, null, false); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, position, rotation, true); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, position, rotation, true); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
	}

	/// <summary>Copies a GameObject hierarchy as Unity's Instantiate does: engine components keep all their state,
	/// game scripts their serialized fields; references into the copied hierarchy point at the copy.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An Object that is neither a GameObject nor a component is copied field by field,
				// unserialized private fields included, with references to other Objects shared;
				// Unity copies only the fields it serializes.
				Object copy = (Object)CopyPlain(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Player.BeginBuild();
			GameObject clone;
			try
			{
				clone = CreateShells(srcGo, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, IsEngineType(sc.GetType()));
				foreach (var pair in map.ToList())
					if (pair.Key is Transform st) CopyTransform(st, (Transform)pair.Value);
				clone.name = srcGo.name + "(Clone)";
				Transform t = clone.transform;
				if (parent != null) t.SetParent(parent, false);
				if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }
				else if (parent == null || worldStays) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
			}
			finally { Player.EndBuild(); }
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CreateShells(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				go.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.m_Children.ToList())
			{
				if (child.gameObject.m_Destroyed) continue;
				GameObject cc = CreateShells(child.gameObject, map);
				cc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cc.transform);
			}
			return go;
		}

		static void CopyTransform(Transform src, Transform dst)
		{
			dst.m_LocalPosition = src.m_LocalPosition;
			dst.m_LocalRotation = src.m_LocalRotation;
			dst.m_LocalScale = src.m_LocalScale;
			if (src is RectTransform rs && dst is RectTransform rd) rd.CopyRectFrom(rs);
		}

		internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) yield break;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			// Any type marked Serializable passes, so a Dictionary or HashSet field counts as
			// serialized and is deep-copied into the clone, and a List or array whose elements are
			// themselves Lists or arrays passes through the checks above; Unity serializes none of
			// these, so its clone keeps the field's initial value.
			return IsEngineType(t) && t.IsValueType || t.IsSerializable || IsEngineType(t) && t.IsClass && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				if (!all && !Serialized(f)) continue;
				f.SetValue(dst, CopyValue(f.GetValue(src), map, all));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool all)
		{
			// A null field of a serializable class type stays null in the copy, and two fields
			// that held one object share one copy through the map; Unity's serializer gives a
			// fresh instance for null and a separate copy for each field.
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, all), i);
				return na;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in list) nl.Add(CopyValue(e, map, all));
				return nl;
			}
			if (t.IsValueType && !all && !t.IsSerializable) return v;
			if (!t.IsValueType && !all && !t.IsSerializable) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = copy;
			for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(v), map, all));
			return copy;
		}

		internal static object CopyPlain(object v, Dictionary<object, object> map)
		{
			Type t = v.GetType();
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			map[v] = copy;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (b == typeof(Object)) { if (f.Name == "m_Name") f.SetValue(copy, f.GetValue(v)); continue; }
					object fv = f.GetValue(v);
					f.SetValue(copy, fv is Object || fv == null ? fv : CopyValue(fv, map, true));
				}
			return copy;
		}
	}
}
