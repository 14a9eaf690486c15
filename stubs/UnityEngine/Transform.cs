// Stand-in for UnityEngine.Transform: parent and children, Find by path (creating blank placeholders below placeholder hosts), stored local position/scale/rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		internal Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Local position, scale and angles stay as they were, so the world position moves
				// with the new parent; Unity's parent setter keeps the world position instead.
				if (parentTransform == value) return;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				Register(value != null && value.gameObject.isAsset);
				gameObject.RunActivation(true);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		/// <summary>
		/// Parent rotation is ignored here and in eulerAngles, unlike Unity.
		/// </summary>
		public Vector3 position { get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }

		public Transform Find(string name)
		{
			Transform found = FindStrict(name);
			if (found != null || !gameObject.placeholder) return found;
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.FindStrict(part);
				if (next == null)
				{
					var go = new GameObject(part, true, true);
					go.transform.parent = t;
					next = go.transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		internal Transform FindStrict(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		// puts this subtree in the scene (Engine.objects) or marks it as an asset (a prefab, outside the scene)
		internal void Register(bool asset)
		{
			GameObject go = gameObject;
			go.isAsset = asset;
			if (asset == go.registered && !go.destroyed) { go.registered = !asset; if (asset) Engine.objects.Remove(go); else Engine.objects.Add(go); }
			foreach (Transform c in children) c.Register(asset);
		}
	}
}
