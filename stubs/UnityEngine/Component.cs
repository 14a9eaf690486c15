// Stand-in for UnityEngine.Component and Behaviour, and the built-in components src/ touches (colliders, renderers, TextMesh, Camera, Animator, AudioSource): they keep state only.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour mb && mb.awoken && !destroyed && gameObject.wasActive) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }
		public void Render() { }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		internal string playing;
		public void Play(string stateName) { playing = stateName; }
		/// <summary>
		/// The layer and normalizedTime are ignored; only the state name is kept.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing is heard, and isPlaying stays true until Stop, whereas in Unity it turns false
		/// when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
