using UnityEngine;
using com.dornetro.unityLibraries.L2;

// The game's start: the first L2_Initializer (in the first scene) runs GlobalInitialize once, before any layout
// starts, and stays alive to pass on the application's pause and resume.
public class L2_Initializer : MonoBehaviour {
	// The scene that the game starts over from (Control.ReInitialize); GlobalInitialize sets it.
	public static string gameFirstSceneName;

	private static L2_Initializer first;

	public virtual void GlobalInitialize() {
	}

	public void Awake() {
		if (first != null) {
			return;
		}
		first = this;
		DontDestroyOnLoad(gameObject);
		GlobalInitialize();
	}

	public void OnApplicationPause(bool pause) {
		if (first == this) Control.OnApplicationPause(pause);
	}
}
