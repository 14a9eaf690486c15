using System;
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;

// A screen (layout or popup): a root object of its scene. L2.Control calls Initialize when the scene has loaded,
// OnActiveLayout / OnLeaveLayout as it becomes or stops being the active layout, and Loop each frame while it
// is shown.
public class L2_LayoutController : com.dornetro.unityLibraries.L2_MonoBehaviour {
	// Set-up work that Initialize queues to run later, one step a frame, before the scene's first OnActiveLayout.
	public static List<Action> stepInitialize = new List<Action>();

	public bool isFirstLayout;
	public bool alwaysActive;
	public bool initialized;

	private class LongTap {
		public Dictionary<int, float> intervals;
		public Action<int, int, float, float> onLongTap;
		public int count;
		public float time, lastTime, nextTime;
	}

	// The held presses of SetLongTapEvent, by touch id (the stand-in's pointer is 0).
	private readonly Dictionary<int, LongTap> longTaps = new Dictionary<int, LongTap>();

	public static PlatformMode platformMode {
		get { return Globals.platformMode; }
	}

	public virtual void Initialize() {
	}

	public virtual void OnActiveLayout() {
	}

	public virtual void Loop() {
	}

	public virtual void OnLeaveLayout() {
	}

	public void Start() {
		Control.Register(this);
	}

	public override void LateUpdate() {
		base.LateUpdate();
		if (!Control.Tick() || !initialized) {
			return;
		}
		foreach (KeyValuePair<int, LongTap> pair in new List<KeyValuePair<int, LongTap>>(longTaps)) {
			LongTap longTap = pair.Value;
			longTap.time += Time.deltaTime;
			if (longTap.time < longTap.nextTime || !longTaps.ContainsValue(longTap)) continue;
			longTap.count++;
			float interval = 0;
			foreach (KeyValuePair<int, float> step in longTap.intervals) {
				if (step.Key <= longTap.count) interval = step.Value;
			}
			longTap.nextTime += interval;
			longTap.onLongTap(pair.Key, longTap.count, longTap.time, longTap.time - longTap.lastTime);
			longTap.lastTime = longTap.time;
		}
		Loop();
	}

	// The layout whose root object has this name, shown or not; null when the scene holds none.
	public static L2_LayoutController GetLayout(string name) {
		foreach (GameObject root in Engine.GetRootObjects()) {
			if (root.name != name) continue;
			L2_LayoutController layout = root.GetComponent<L2_LayoutController>();
			if (layout != null) return layout;
		}
		return null;
	}

	public GameObject Find(string path) {
		Transform found = transform.Find(path);
		return found == null ? null : found.gameObject;
	}

	public Transform FindTransform(string path) {
		return transform.Find(path);
	}

	public UILabel FindUILabel(string path) {
		return Find(path).GetComponent<UILabel>();
	}

	public UISprite FindUISprite(string path) {
		return Find(path).GetComponent<UISprite>();
	}

	public GameObject FindGameObject() {
		return gameObject;
	}

	public void Show(string path) {
		Find(path).SetActive(true);
	}

	public void Hide(string path) {
		Find(path).SetActive(false);
	}

	// Shows target only on the given platform.
	public void MonoPlatFormObject(PlatformMode mode, GameObject target) {
		target.SetActive(platformMode == mode);
	}

	// Shows this layout over the active one until the next layout change and runs its OnActiveLayout; it runs Loop while shown.
	public void SetEnable() {
		gameObject.SetActive(true);
		Control.overlay = this;
		OnActiveLayout();
	}

	public void ReInitialize() {
		Control.ReInitialize();
	}

	// A press on target runs onTap; while it is held, onLongTap(id, count, held seconds, seconds since the last
	// one) runs every intervals[k] seconds, k the largest key not above the count; the release runs onRelease(id).
	public void SetLongTapEvent(GameObject target, Action onTap, Dictionary<int, float> intervals, Action<int, int, float, float> onLongTap, Action<int> onRelease) {
		ClickEvent.SetOnPressEvent(target, () => {
			float first = 0;
			foreach (KeyValuePair<int, float> step in intervals) {
				if (step.Key <= 1) first = step.Value;
			}
			longTaps[0] = new LongTap { intervals = intervals, onLongTap = onLongTap, nextTime = first };
			if (onTap != null) onTap();
		});
		ClickEvent.SetOnReleaseEvent(target, () => {
			longTaps.Remove(0);
			if (onRelease != null) onRelease(0);
		});
	}

	public void SetLongTapEvent(GameObject target, Action onTap, Dictionary<int, float> intervals, Action<int, int, float, float> onLongTap, Action onRelease) {
		SetLongTapEvent(target, onTap, intervals, onLongTap, id => { if (onRelease != null) onRelease(); });
	}

	// Ends the held press id: no more onLongTap until the next press.
	public void LongTapForceFinish(int id) {
		longTaps.Remove(id);
	}
}
