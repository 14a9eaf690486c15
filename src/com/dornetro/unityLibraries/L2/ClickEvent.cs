using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// Binds actions to NGUI's messages on an object: the action goes into L2_ClickEventReceiver.events under a
	// free number N, and a UIButtonMessage on the object sends "LS_event" + N to the receiver object, which runs it
	// unless a change or the click wait blocks it. Setting again with the same trigger replaces the action.
	public static class ClickEvent {
		private static GameObject receiver;
		// Who holds each number; a number whose UIButtonMessage has been destroyed is free again.
		private static readonly Dictionary<int, UIButtonMessage> holders = new Dictionary<int, UIButtonMessage>();

		public static void SetOnClickEvent(GameObject target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) {
			if (receiver == null) {
				receiver = new GameObject("L2_ClickEventReceiver");
				receiver.AddComponent<L2_ClickEventReceiver>();
				UnityEngine.Object.DontDestroyOnLoad(receiver);
			}
			int free = -1;
			for (int n = 0; n < L2_ClickEventReceiver.maxEventCount; n++) {
				UIButtonMessage holder;
				if (!holders.TryGetValue(n, out holder) || holder == null) {
					if (free < 0) free = n;
				}
				else if (holder.gameObject == target && holder.trigger == trigger && holder.target == receiver) {
					L2_ClickEventReceiver.events[n] = action;
					return;
				}
			}
			if (free < 0) {
				throw new InvalidOperationException("L2.ClickEvent: all " + L2_ClickEventReceiver.maxEventCount + " event numbers are in use");
			}
			UIButtonMessage message = target.AddComponent<UIButtonMessage>();
			message.target = receiver;
			message.functionName = "LS_event" + free;
			message.trigger = trigger;
			holders[free] = message;
			L2_ClickEventReceiver.events[free] = action;
		}

		public static void SetOnClickEvent(Transform target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) {
			SetOnClickEvent(target.gameObject, action, trigger);
		}

		public static void SetOnPressEvent(GameObject target, Action action) {
			SetOnClickEvent(target, action, UIButtonMessage.Trigger.OnPressTrue);
		}

		public static void SetOnPressEvent(Transform target, Action action) {
			SetOnClickEvent(target.gameObject, action, UIButtonMessage.Trigger.OnPressTrue);
		}

		public static void SetOnReleaseEvent(GameObject target, Action action) {
			SetOnClickEvent(target, action, UIButtonMessage.Trigger.OnPressFalse);
		}
	}
}
