// Stand-in for Unity's assets (Resources, Sprite, Texture, AudioClip, ScriptableObject): loads return blank placeholders of the asked type, named as asked.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Unity gives null for a path with no asset; here any path gives a blank object of the
			// asked type, cached per path and type.
			if (Engine.assets.TryGetValue((path, systemTypeInstance), out Object asset)) return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				var go = new GameObject(name, true, true);
				go.transform.Register(true);
				asset = systemTypeInstance == typeof(GameObject) ? go : go.GetComponent(systemTypeInstance);
			}
			else
			{
				asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
				asset.name = name;
			}
			return Engine.assets[(path, systemTypeInstance)] = asset;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(Sprite) && Engine.spriteSheets.TryGetValue(path, out string[] names)) return Array.ConvertAll(names, n => (T)(Object)new Sprite { name = n });
			return new[] { (T)Load(path, typeof(T)) };
		}
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class ScriptableObject : Object { }

	public class AudioClip : Object { }

	public class Sprite : Object
	{
		/// <summary>
		/// The rect and pivot are ignored; the sprite takes only the texture's name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture?.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}

	public enum TextureFormat { ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		internal Texture2D() { }
		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
		public int fontSize { get; set; }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		/// <summary>
		/// This never reports a click, whereas Unity's GUI.Button returns true on the frame it is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}
}
