using System;
using System.Collections.Generic;

namespace com.dornetro.unityLibraries.L2 {
	// A timeline of tweens stepped by Update(time). Tweens added under one name run one after another, each
	// starting where the one before ended; tweens under different names run side by side.
	public class Animator {
		// The easing curves that callers pass to Add.
		public static class Animation {
			public static Func<float, float, float, float, float> Empty = (t, b, c, d) => b;
			public static Func<float, float, float, float, float> Linear = Easing.Linear;
			public static Func<float, float, float, float, float> QuadraticIn = Easing.QuadraticIn;
			public static Func<float, float, float, float, float> QuadraticOut = Easing.QuadraticOut;
			public static Func<float, float, float, float, float> QuarticIn = Easing.QuarticIn;
			public static Func<float, float, float, float, float> QuarticOut = Easing.QuarticOut;
			public static Func<float, float, float, float, float> QuinticIn = Easing.QuinticIn;
			public static Func<float, float, float, float, float> QuinticOut = Easing.QuinticOut;
			public static Func<float, float, float, float, float> QuinticJump = Easing.QuinticJump;
		}

		private class Tween {
			public float maxTime, waitTime, start, goal, startTime = float.NaN;
			public bool started, begun, halfDone, addedInUpdate;
			public Func<float, float, float, float, float> animation;
			public Action completeAction, disableAction, halfAction, afterAction;
			public Action<float> updateAction;
		}

		private readonly Dictionary<string, List<Tween>> timelines = new Dictionary<string, List<Tween>>();
		private bool updating;
		// While Update runs, the time at which the last finished tween ended: what follows it starts there.
		private float carry = float.NaN;

		// Queues a tween under name: when it becomes current completeAction runs; after actionWaitTime seconds
		// disableAction runs and it moves from start to goal along animation over actionMaxTime seconds
		// (updateAction each step, the last one with the end value); then afterAction runs.
		public void Add(string name, float actionMaxTime, float actionWaitTime, float start, float goal, Func<float, float, float, float, float> animation,
			Action completeAction, Action disableAction, Action<float> updateAction, Action afterAction = null) {
			Add(name, new Tween {
				maxTime = actionMaxTime, waitTime = actionWaitTime, start = start, goal = goal, animation = animation,
				completeAction = completeAction, disableAction = disableAction, updateAction = updateAction, afterAction = afterAction
			});
		}

		// The same with onHalf run when half of actionMaxTime has passed, onUpdate each step and onEnd at the end.
		public void Add(string name, float actionMaxTime, float actionWaitTime, float start, float goal, Func<float, float, float, float, float> animation,
			Action onHalf = null, Action<float> onUpdate = null, Action onEnd = null) {
			Add(name, new Tween {
				maxTime = actionMaxTime, waitTime = actionWaitTime, start = start, goal = goal, animation = animation,
				halfAction = onHalf, updateAction = onUpdate, afterAction = onEnd
			});
		}

		private void Add(string name, Tween tween) {
			List<Tween> list;
			if (!timelines.TryGetValue(name, out list)) {
				timelines[name] = list = new List<Tween>();
			}
			tween.addedInUpdate = updating;
			tween.startTime = carry;
			list.Add(tween);
		}

		// Steps every timeline to time (seconds, e.g. Time.time). Tweens added meanwhile wait for the next call.
		public void Update(float time) {
			updating = true;
			foreach (string name in new List<string>(timelines.Keys)) {
				List<Tween> list;
				while (timelines.TryGetValue(name, out list) && list.Count > 0 && !list[0].addedInUpdate) {
					Tween tween = list[0];
					if (float.IsNaN(tween.startTime)) tween.startTime = float.IsNaN(carry) ? time : carry;
					if (!Step(tween, time - tween.startTime)) {
						break;
					}
					carry = tween.startTime + tween.waitTime + tween.maxTime;
					if (list.Remove(tween) && tween.afterAction != null) tween.afterAction();
				}
				carry = float.NaN;
			}
			foreach (List<Tween> list in timelines.Values) {
				foreach (Tween tween in list) tween.addedInUpdate = false;
			}
			updating = false;
		}

		// Advances tween to elapsed seconds after it became current; true when it has reached its end.
		private bool Step(Tween tween, float elapsed) {
			if (!tween.started) {
				tween.started = true;
				if (tween.completeAction != null) tween.completeAction();
			}
			float t = elapsed - tween.waitTime;
			if (t < 0) {
				return false;
			}
			if (!tween.begun) {
				tween.begun = true;
				if (tween.disableAction != null) tween.disableAction();
			}
			bool end = t >= tween.maxTime;
			if (!tween.halfDone && t >= tween.maxTime / 2) {
				tween.halfDone = true;
				if (tween.halfAction != null) tween.halfAction();
			}
			if (tween.updateAction != null) {
				tween.updateAction(tween.maxTime > 0 ? tween.animation(end ? tween.maxTime : t, tween.start, tween.goal - tween.start, tween.maxTime)
					: tween.animation(1, tween.start, tween.goal - tween.start, 1));
			}
			return end;
		}

		// Drops the tweens queued under name without running their actions.
		public void Cancel(string name) {
			List<Tween> list;
			if (timelines.TryGetValue(name, out list)) {
				list.Clear();
				timelines.Remove(name);
			}
		}

		// Runs the tweens queued under name to their end at once.
		public void ForceFinish(string name) {
			List<Tween> list;
			if (!timelines.TryGetValue(name, out list)) {
				return;
			}
			foreach (Tween tween in list.ToArray()) {
				if (!list.Contains(tween)) continue;
				Step(tween, float.PositiveInfinity);
				if (list.Remove(tween) && tween.afterAction != null) tween.afterAction();
			}
		}

		public void AllClear() {
			foreach (List<Tween> list in timelines.Values) list.Clear();
			timelines.Clear();
		}

		public bool IsAnimaiting(string name) {
			List<Tween> list;
			return timelines.TryGetValue(name, out list) && list.Count > 0;
		}
	}
}
