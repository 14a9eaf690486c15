using System;
using UnityEngine;

namespace com.dornetro.unityLibraries {
	// A MonoBehaviour with a task timeline (an L2.Animator stepped with Time.time each frame in LateUpdate, so it
	// runs whatever Update a subclass declares): tasks added under one name run one after another.
	public class L2_MonoBehaviour : MonoBehaviour {
		private readonly L2.Animator tasks = new L2.Animator();

		// Waits time seconds: tasc runs when the wait starts, act when it ends.
		public void AddWaitTask(string name, float time, Action tasc, Action act) {
			tasks.Add(name, time, 0, 0, 0, L2.Animator.Animation.Empty, tasc, null, null, act);
		}

		public void AddWaitTask(string name, float time, Action finishAction) {
			AddWaitTask(name, time, null, finishAction);
		}

		// A tween of totalTime seconds after startWaitTimer seconds (animationTimer seconds of it taken as
		// already passed) from beforeValue to afterValue; the actions are those of L2.Animator.Add.
		public void AddAnimationTask(string name, float totalTime, float startWaitTimer, float animationTimer, float beforeValue, float afterValue,
			Func<float, float, float, float, float> function, Action firstFunk = null, Action lastFunk = null, Action<float> eachFunk = null, Action endFunk = null) {
			tasks.Add(name, totalTime, startWaitTimer - animationTimer, beforeValue, afterValue, function, firstFunk, lastFunk, eachFunk, endFunk);
		}

		public void TaskCancel(string name) {
			tasks.Cancel(name);
		}

		public void TaskAllClear() {
			tasks.AllClear();
		}

		public virtual void LateUpdate() {
			tasks.Update(Time.time);
		}
	}
}
