/*
 * Wraps the L2 Sound API in static helpers, some of which load clips by asset name through
 * Asset.Load. Initialize must run before the fixed-clip helpers and PlaySE_PlantHarvest, because
 * those read fields or cache entries that only it fills. A shared name-keyed dictionary caches
 * BGM, warning and plant-harvest clips, so repeat plays skip the load. The other name-based
 * helpers load the clip again on every call. Named effects use fixed SE channels, while the boss
 * and shop effects let the library pick a channel.
 */
using System.Collections.Generic;
using UnityEngine;
using com.dornetro.unityLibraries.L2;

public class Sound
{
	/// <summary>
	/// Entries are never removed. If a load yields something other than an AudioClip, the as-cast
	/// stores null and the key still counts as present, so later calls do not reload it.
	/// </summary>
	private static Dictionary<string, AudioClip> audioClipCache = new Dictionary<string, AudioClip> ();

	/// <summary>
	/// Stops the BGM first, then every SE channel.
	/// </summary>
	public static void AllSoundStop(){
		Sound.StopBGM ();
		StopAllSE ();
	}

	public static void StopBGM (){
		com.dornetro.unityLibraries.L2.Sound.StopBGM ();
	}

	public static void StopAllSE(){
		com.dornetro.unityLibraries.L2.Sound.StopAllSE();
	}

	public static bool mute { get { return com.dornetro.unityLibraries.L2.Sound.mute; } set { com.dornetro.unityLibraries.L2.Sound.mute = value; } }
	public static void PlaySEAutoChannel(AudioClip clip, float volume = 1f){ com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel (clip, volume); }
	/// <summary>
	/// Loads the clip on every call without the cache, and plays it at the default volume of 1.
	/// </summary>
	public static void PlaySEAutoChannel(string fileName){ PlaySEAutoChannel (Asset.Load (fileName, typeof(AudioClip)) as AudioClip); }
	public static void PlaySE(AudioClip clip, int channel, float volume = 1f){ com.dornetro.unityLibraries.L2.Sound.PlaySE (clip, channel, volume); }
	public static bool IsPlayingSE(int channel){ return com.dornetro.unityLibraries.L2.Sound.IsPlayingSE (channel); }
	public static AudioClip GetPlayingBGM(){ return com.dornetro.unityLibraries.L2.Sound.GetPlayingBGM (); }
	public static float GetPlayingBGMVolume(){ return com.dornetro.unityLibraries.L2.Sound.GetPlayingBGMVolume (); }
	public static void PlayBGM(AudioClip clip, bool loop = true, float volume = 0.4f){ com.dornetro.unityLibraries.L2.Sound.PlayBGM (clip, loop, volume); }
	/// <summary>
	/// Differs from the cached PlayBGM(string, float) overload by taking an explicit loop flag, and
	/// it reloads the clip on each call.
	/// </summary>
	public static void PlayBGM(string fileName, bool loop, float volume){ PlayBGM (Asset.Load (fileName, typeof(AudioClip)) as AudioClip, loop, volume); }

	private static AudioClip SE_GetFood;
	private static AudioClip SE_ItemSwipe;
	public static AudioClip SE_LevelUp;
	private static AudioClip SE_Harvest_2;
	private static AudioClip SE_Coin;

	private static AudioClip SE_PlantHarvest;

	/// <summary>
	/// The two plant-harvest clips go into the cache, not into fields, because PlaySE_PlantHarvest
	/// looks them up by name.
	/// </summary>
	public static void Initialize(){
		SE_GetFood = Asset.Load ("SE_GetFood", typeof(AudioClip)) as AudioClip;
		SE_ItemSwipe = Asset.Load ("SE_ItemSwipe", typeof(AudioClip)) as AudioClip;
		SE_LevelUp = Asset.Load ("SE_LevelUp_", typeof(AudioClip)) as AudioClip;
		SE_Harvest_2 = Asset.Load ("SE_Harvest_2", typeof(AudioClip)) as AudioClip;
		SE_Coin = Asset.Load ("SE_Coin", typeof(AudioClip)) as AudioClip;
		audioClipCache["SE_PlantHarvest"] = Asset.Load ("SE_PlantHarvest",typeof(AudioClip)) as AudioClip;
		audioClipCache["SE_PlantHarvest2"] = Asset.Load ("SE_PlantHarvest2",typeof(AudioClip)) as AudioClip;
	}

	/// <summary>
	/// Shares the cache with PlayBGM_Farm and PlayBGM_RaidBossTop, so PlayBGM("BGM_Farm") reuses a
	/// clip that PlayBGM_Farm already loaded. The clip always loops.
	/// </summary>
	public static void PlayBGM(string fileName,float volume=0.4f){
		if (!audioClipCache.ContainsKey (fileName)) {
			audioClipCache [fileName] = Asset.Load (fileName, typeof(AudioClip)) as AudioClip;
		}
		var pVal = volume;
		com.dornetro.unityLibraries.L2.Sound.PlayBGM (audioClipCache[fileName], true, pVal);
	}

	/// <summary>
	/// Behaves the same as PlayBGM("BGM_Farm") at the default 0.4 volume.
	/// </summary>
	public static void PlayBGM_Farm(){
		var pFileName = "BGM_Farm";
		if (!audioClipCache.ContainsKey (pFileName)) {
			audioClipCache [pFileName] = Asset.Load (pFileName, typeof(AudioClip)) as AudioClip;
		}
		com.dornetro.unityLibraries.L2.Sound.PlayBGM (audioClipCache [pFileName], true, 0.4f);
	}

	public static void PlayBGM_RaidBossTop(){
		var pFileName = "BGM_RaidBossTop";
		if (!audioClipCache.ContainsKey (pFileName)) {
			audioClipCache [pFileName] = Asset.Load (pFileName, typeof(AudioClip)) as AudioClip;
		}
		com.dornetro.unityLibraries.L2.Sound.PlayBGM (audioClipCache [pFileName], true, 0.4f);
	}

	/// <summary>
	/// Halves the requested volume, so 0.8 plays at 0.4 on the given channel.
	/// </summary>
	public static void AttackEffectSE(AudioClip file,int channel, float volume){
		var pVal = volume*0.5f;
		com.dornetro.unityLibraries.L2.Sound.PlaySE (file, channel, pVal);
	}

	/// <summary>
	/// Plays the warning once through the BGM path with loop off, not as an SE.
	/// </summary>
	public static void BossWarning(float volume=0.7f){
		if (!audioClipCache.ContainsKey("SE_Warning")) {
			audioClipCache["SE_Warning"] = Asset.Load("SE_Warning", typeof(AudioClip)) as AudioClip;
		}
		var pVal = volume;
		com.dornetro.unityLibraries.L2.Sound.PlayBGM (audioClipCache["SE_Warning"], false, pVal);
	}

	/// <summary>
	/// Reloads the clip on each call and plays it at 0.8 on an automatically chosen channel.
	/// </summary>
	public static void BossDead(){
		com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel (Asset.Load ("SE_BossDead",typeof(AudioClip)) as AudioClip, 0.8f);
	}

	public static void BossDeadFlash(){
		com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel (Asset.Load ("SE_BossDeadFlash",typeof(AudioClip)) as AudioClip, 1f);
	}

	/// <summary>
	/// Channel 5 is shared with PlaySE_GetFood, and channel 6 is shared by Voice_Harvest and
	/// PlaySE_ItemSwipe.
	/// </summary>
	public static void Voice_LevelUp(){
		com.dornetro.unityLibraries.L2.Sound.PlaySE (SE_LevelUp, 5, 1.0f);
	}

	public static void Voice_Harvest(){
		com.dornetro.unityLibraries.L2.Sound.PlaySE (SE_Harvest_2, 6, 1.0f);
	}

	public static void PlaySE_GetFood(){
		com.dornetro.unityLibraries.L2.Sound.PlaySE (SE_GetFood, 5, 0.7f);	
	}

	public static void PlaySE_ItemSwipe(){
		com.dornetro.unityLibraries.L2.Sound.PlaySE (SE_ItemSwipe, 6, 0.7f);	
	}

	public static void PlaySE_Coin(){
		com.dornetro.unityLibraries.L2.Sound.PlaySE (SE_Coin, 9, 1.0f);	
	}

	/// <summary>
	/// fileName must be one of the keys Initialize cached, "SE_PlantHarvest" or "SE_PlantHarvest2".
	/// Any other name makes the dictionary indexer throw KeyNotFoundException.
	/// </summary>
	public static void PlaySE_PlantHarvest(string fileName){
		com.dornetro.unityLibraries.L2.Sound.PlaySE (audioClipCache[fileName], 4, 1.0f);	
	}

	public static void PlaySE_ShopHarvest(string file){
		com.dornetro.unityLibraries.L2.Sound.PlaySEAutoChannel (Asset.Load (file, typeof(AudioClip)) as AudioClip, 0.7f);
	}
}
