using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.L2 {
	// The sound player: one AudioSource for the BGM and one a numbered SE channel, on an object kept across scenes.
	// Auto channels are a small pool of their own. While muted (kept in PlayerPrefs) no SE starts and the BGM is silent.
	public class Sound {
		private const string muteKey = "L2_Sound_mute";
		private const int autoChannelFirst = 100, autoChannelCount = 8;
		private static GameObject host;
		private static AudioSource bgm;
		private static readonly Dictionary<int, AudioSource> channels = new Dictionary<int, AudioSource>();
		private static int nextAutoChannel;

		private static GameObject Host() {
			if(host == null) {
				host = new GameObject("L2_Sound");
				Object.DontDestroyOnLoad(host);
				channels.Clear();
				bgm = host.AddComponent<AudioSource>();
			}
			return host;
		}

		private static AudioSource Channel(int channel) {
			Host();
			AudioSource source;
			if(!channels.TryGetValue(channel, out source)) channels[channel] = source = host.AddComponent<AudioSource>();
			return source;
		}

		public static bool mute {
			get { return PlayerPrefs.GetInt(muteKey, 0) == 1; }
			set {
				PlayerPrefs.SetInt(muteKey, value ? 1 : 0);
				Host();
				bgm.mute = value;
			}
		}

		public static void PlayBGM(AudioClip clip, bool loop, float volume) {
			Host();
			bgm.clip = clip;
			bgm.loop = loop;
			bgm.volume = volume;
			bgm.mute = mute;
			bgm.Play();
		}

		public static void StopBGM() {
			Host();
			bgm.Stop();
		}

		public static AudioClip GetPlayingBGM() {
			Host();
			return bgm.isPlaying ? bgm.clip : null;
		}

		public static float GetPlayingBGMVolume() {
			Host();
			return bgm.volume;
		}

		public static void PlaySE(AudioClip clip, int channel, float volume) {
			if(mute || clip == null) return;
			AudioSource source = Channel(channel);
			source.clip = clip;
			source.loop = false;
			source.volume = volume;
			source.Play();
		}

		// The first idle auto channel, or else the one after the last used.
		public static void PlaySEAutoChannel(AudioClip clip, float volume = 1f) {
			int channel = autoChannelFirst + nextAutoChannel;
			for(int i = 0; i < autoChannelCount; i++) {
				if(!IsPlayingSE(autoChannelFirst + i)) {
					channel = autoChannelFirst + i;
					break;
				}
			}
			nextAutoChannel = (channel - autoChannelFirst + 1) % autoChannelCount;
			PlaySE(clip, channel, volume);
		}

		public static bool IsPlayingSE(int channel) {
			Host();
			AudioSource source;
			return channels.TryGetValue(channel, out source) && source.isPlaying;
		}

		public static void StopSE(int channel) {
			Host();
			AudioSource source;
			if(channels.TryGetValue(channel, out source)) source.Stop();
		}

		public static void StopAllSE() {
			Host();
			foreach(AudioSource source in channels.Values) source.Stop();
		}
	}
}
