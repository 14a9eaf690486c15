using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.dornetro.unityLibraries.L2 {
	// Scenes and layouts. When a scene has loaded, the first layout that starts sets the scene up: every layout's
	// Initialize, then the steps queued on L2_LayoutController.stepInitialize (one a frame), then OnActiveLayout on the
	// alwaysActive layouts and on the chosen one (the named one, or the one that set isFirstLayout); the other
	// layouts are hidden. From then on every shown layout runs Loop each frame.
	public static class Control {
		public const string loadingSceneName = "LoadingScene";

		public static bool changingScene;
		public static bool changingLayout;
		public static bool changingSceneToLoadingScene;
		// The layout shown over the active one (L2_LayoutController.SetEnable); the next ChangeLayout hides it.
		public static L2_LayoutController overlay;

		// The layouts of the loaded scene (and those instantiated later) and the one now active.
		private static readonly List<L2_LayoutController> layouts = new List<L2_LayoutController>();
		private static L2_LayoutController activeLayout;
		// The layout to activate in the scene being loaded; the scene and layout to go on to from the loading scene.
		private static Action nextAction;
		private static string targetScene, targetLayoutName = string.Empty, nextScene, nextLayout;
		private static bool ready;
		private static int tickedFrame = -1;
		private static Action onPause, onResume, changedAction, sceneReadyAction;

		public static PlatformMode platformMode {
			get { return Globals.platformMode; }
			set { Globals.platformMode = value; }
		}

		// The framework's start (from GlobalInitialize): no change is under way.
		public static void Initialize() {
			changingScene = changingLayout = changingSceneToLoadingScene = false;
		}

		// Loads scene (through the loading scene when withLoading) and activates layout there, or when empty the one that
		// sets isFirstLayout; changedAction runs once that scene is set up.
		public static void ChangeScene(string scene, string layout = "", bool withLoading = true, Action changedAction = null) {
			changingScene = true;
			LeaveActiveLayout(false);
			if (withLoading) {
				changingSceneToLoadingScene = true;
				nextScene = scene;
				nextLayout = layout;
				nextAction = changedAction;
				scene = loadingSceneName;
				layout = string.Empty;
				changedAction = null;
			}
			targetScene = scene;
			targetLayoutName = layout ?? string.Empty;
			Control.changedAction = changedAction;
			SceneManager.LoadScene(scene);
		}

		// Called by the loading scene's layout when it has shown long enough.
		public static void ChangeSceneFromLoadingScene() {
			ChangeScene(nextScene, nextLayout, false, nextAction);
		}

		public static void ChangeLayout(string name) {
			L2_LayoutController next = L2_LayoutController.GetLayout(name);
			if (next == null) {
				UnityEngine.Debug.LogError("L2.Control.ChangeLayout: no layout " + name);
				return;
			}
			changingLayout = true;
			LeaveActiveLayout(true);
			if (overlay != null && overlay != next) overlay.gameObject.SetActive(false);
			overlay = null;
			activeLayout = next;
			next.gameObject.SetActive(true);
			Run(next.OnActiveLayout);
			changingLayout = false;
		}

		// Back to the game's first scene, which starts the game over.
		public static void ReInitialize() {
			ChangeScene(L2_Initializer.gameFirstSceneName, string.Empty, false);
		}

		public static void SetChildrenActive(GameObject parent, bool active) {
			foreach (Transform child in parent.transform) {
				child.gameObject.SetActive(active);
			}
		}

		public static void SetOnApplicationPauseEvent(Action action) {
			onPause = action;
		}

		public static void SetOnApplicationResumeEvent(Action action) {
			onResume = action;
		}

		public static Action GetOnApplicationResumeEvent() {
			return onResume;
		}

		// Unity's OnApplicationPause, passed on by the L2_Initializer.
		internal static void OnApplicationPause(bool pause) {
			Action action = pause ? onPause : onResume;
			if (action != null) action();
		}

		// A layout starts: the first one of a newly loaded scene sets the scene up; one that comes later joins it.
		internal static void Register(L2_LayoutController layout) {
			if (layouts.Contains(layout)) {
				return;
			}
			if (layouts.Exists(l => l != null)) {
				layouts.Add(layout);
				layout.initialized = true;
				return;
			}
			SetUpScene();
		}

		private static void SetUpScene() {
			layouts.Clear();
			foreach (GameObject root in Engine.GetRootObjects()) {
				L2_LayoutController layout = root.GetComponent<L2_LayoutController>();
				if (layout != null) layouts.Add(layout);
			}
			changingScene = changingLayout = changingSceneToLoadingScene = false;
			activeLayout = null;
			ready = false;
			tickedFrame = -1;
			L2_LayoutController.stepInitialize.Clear();
			foreach (L2_LayoutController layout in layouts) {
				layout.initialized = false;
				Run(layout.Initialize);
			}
			string name = targetScene == Application.loadedLevelName ? targetLayoutName : string.Empty;
			activeLayout = name != string.Empty ? L2_LayoutController.GetLayout(name) : layouts.Find(l => l.isFirstLayout);
			if (activeLayout == null) UnityEngine.Debug.LogError("L2.Control: no layout to activate in " + Application.loadedLevelName + " (" + name + ")");
			sceneReadyAction = targetScene == Application.loadedLevelName ? changedAction : null;
			targetScene = null;
			changedAction = null;
			foreach (L2_LayoutController layout in layouts) {
				layout.gameObject.SetActive(layout.alwaysActive || layout == activeLayout);
			}
			if (L2_LayoutController.stepInitialize.Count == 0) FinishSetUp();
		}

		private static void FinishSetUp() {
			ready = true;
			foreach (L2_LayoutController layout in layouts) layout.initialized = true;
			foreach (L2_LayoutController layout in layouts.ToArray()) {
				if (layout.alwaysActive && layout != activeLayout) Run(layout.OnActiveLayout);
			}
			if (activeLayout != null) Run(activeLayout.OnActiveLayout);
			Action action = sceneReadyAction;
			sceneReadyAction = null;
			if (action != null) Run(action);
		}

		// Once a frame, from the shown layouts: the scene's next set-up step. True when layouts may Loop.
		internal static bool Tick() {
			if (tickedFrame != Time.frameCount) {
				tickedFrame = Time.frameCount;
				if (!ready && layouts.Count > 0) {
					List<Action> steps = L2_LayoutController.stepInitialize;
					if (steps.Count > 0) {
						Action step = steps[0];
						steps.RemoveAt(0);
						Run(step);
					}
					if (steps.Count == 0) FinishSetUp();
				}
			}
			return ready;
		}

		private static void LeaveActiveLayout(bool hide) {
			L2_LayoutController leaving = activeLayout;
			activeLayout = null;
			if (leaving == null) {
				return;
			}
			Run(leaving.OnLeaveLayout);
			if (hide && !leaving.alwaysActive && leaving != null) leaving.gameObject.SetActive(false);
		}

		// A layout's callback, kept apart from the others as Unity keeps script callbacks apart: an exception is logged.
		private static void Run(Action action) {
			try {
				action();
			}
			catch (Exception e) {
				UnityEngine.Debug.LogException(e);
			}
		}
	}
}
