// Stand-in for UnityEngine.GameObject: components, activation (runs the life cycle), Find, SendMessage, blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true, wasActive, pendingDestroy, keep, isAsset, registered;
		// placeholder: a child lookup that finds nothing creates the child; blank: GetComponent<T>() that finds nothing adds a T
		internal bool placeholder, blank;
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { transform.Register(false); wasActive = true; }
		internal GameObject(string name, bool placeholder, bool blank)
		{
			this.name = name;
			this.placeholder = placeholder;
			this.blank = blank;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && !isAsset && !destroyed && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); } }
		internal bool Dying { get { return pendingDestroy || (transform.parentTransform != null && transform.parentTransform.gameObject.Dying); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			RunActivation(true);
		}

		// runs Awake/OnEnable or OnDisable on this subtree where its active state has changed
		internal void RunActivation(bool recurse)
		{
			bool now = activeInHierarchy;
			if (now != wasActive)
			{
				wasActive = now;
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (now) { Engine.Awaken(mb); if (mb.enabledField && wasActive) Engine.Call(mb, "OnEnable"); }
					else if (mb.awoken && mb.enabledField) { Engine.StopCoroutines(mb); Engine.Call(mb, "OnDisable"); }
					else Engine.StopCoroutines(mb);
				}
			}
			if (recurse) foreach (Transform child in transform.children.ToArray()) child.gameObject.RunActivation(true);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				foreach (GameObject root in Engine.GetRootObjects())
				{
					if (slash < 0 ? root.name != path : root.name != path.Substring(0, slash)) continue;
					Transform t = slash < 0 ? root.transform : root.transform.FindStrict(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy && !t.gameObject.Dying) return t.gameObject;
				}
				return null;
			}
			// A Destroy call hides an object from Find at once here, in both branches, while in
			// Unity it is still found until the destruction takes place at the end of the frame.
			foreach (GameObject go in Engine.objects) if (go.name == name && go.activeInHierarchy && !go.Dying) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (placeholder || blank) SetSerializedDefaults(c);
			if (c is MonoBehaviour mb && wasActive) { Engine.Awaken(mb); if (mb.enabledField && !mb.destroyed && wasActive) Engine.Call(mb, "OnEnable"); }
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			if (!blank || destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			Component added = AddComponent(type);
			// The art that the scene would have held is a blank placeholder too.
			if (added is SpriteRenderer renderer) renderer.sprite = new Sprite { name = name };
			return added;
		}
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (!activeInHierarchy) return found.ToArray();
			foreach (Component c in components) if (!c.destroyed && c is T t) found.Add(t);
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy) foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.Call(mb, methodName, value, true)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
