/*
 * Extension methods, so a GameObject, Transform or AudioClip can call ClickEvent and Sound
 * directly; each passes its receiver and arguments on unchanged.
 */
using System;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// The short forms: go.SetOnClickEvent(action), clip.PlaySEAutoChannel().
	public static class Extension {
		public static void SetOnClickEvent(this GameObject self, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) {
			ClickEvent.SetOnClickEvent(self, action, trigger);
		}

		/// <summary>
		/// Goes through ClickEvent's Transform overload, which binds to the transform's gameObject.
		/// </summary>
		public static void SetOnClickEvent(this Transform self, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) {
			ClickEvent.SetOnClickEvent(self, action, trigger);
		}

		public static void PlaySEAutoChannel(this AudioClip self) {
			Sound.PlaySEAutoChannel(self);
		}
	}
}
