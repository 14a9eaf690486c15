// Stand-in for UnityEngine.Object: name, Unity's null for destroyed objects, Instantiate (clones with remapped references), Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if ((obj as GameObject ?? (obj as Component)?.gameObject)?.isAsset == true) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			if (t > 0f) { Engine.timedDestroys.Add((Time.time + t, obj)); return; }
			if (obj is GameObject go) go.pendingDestroy = true;
			if (!Engine.pendingDestroys.Contains(obj)) Engine.pendingDestroys.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static Object Instantiate(Object original) { return Instantiate(original, null); }
		public static Object Instantiate(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// A non-scene object is only copied shallowly here, so its arrays and lists stay
			// shared with the original, whereas Unity copies the object's serialized data.
			if (source == null) { Object copy = (Object)original.MemberwiseClone(); copy.name = original.name + "(Clone)"; return copy; }
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			if (parent != null) { clone.transform.parentTransform = parent; parent.children.Add(clone.transform); }
			clone.transform.Register(parent != null && parent.gameObject.isAsset);
			clone.RunActivation(true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.placeholder, source.blank);
			go.activeSelfField = source.activeSelfField;
			go.layer = source.layer;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.localEulerAngles = st.localEulerAngles;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			{
				// A child given to Destroy this frame is left out of the clone, while Unity still
				// copies it until its destruction happens at the end of the frame.
				if (child.gameObject.pendingDestroy) continue;
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentTransform = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		// copies the fields that Unity would serialize (public or [SerializeField]; all fields of the stand-ins' own components)
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) return;
			if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static List<FieldInfo> SerializedFields(Type type)
		{
			if (!fieldCache.TryGetValue(type, out var fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serialized(f.FieldType)
							&& (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly)) fields.Add(f);
				fieldCache[type] = fields;
			}
			return fields;
		}

		// A component that a scene or prefab holds: Unity's serializer leaves none of its arrays and lists null.
		internal static void SetSerializedDefaults(Component c)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
				// a game component's reference to another (a number image's sprite sheet) is a blank placeholder beside it
				else if (f.GetValue(c) == null && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.DeclaringType.Assembly != typeof(Object).Assembly)
				{ var go = new GameObject(f.Name, true, true); go.transform.parent = c.transform; f.SetValue(c, go.GetComponent(f.FieldType)); }
		}

		static bool Serialized(Type t)
		{
			// Fields of plain classes, even ones marked Serializable, are not copied here, so a
			// clone keeps its own initial values for them, whereas Unity copies serializable
			// classes into the clone.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsArray && t.GetArrayRank() == 1 && Serialized(t.GetElementType()))
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]));
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var c) ? c : value;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && !(value is string))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Copy(item, map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
