/*
 * Holds a fixed table that maps each attack effect name to the number of animation frames it plays
 * and to the sound resource and volume that go with it. The static constructor fills the table
 * once, before the class is first used, and publishes it through the public static field. Callers
 * then read entries by effect name. Each entry is one shared, mutable object, so a change to one
 * of its fields is seen by every later reader of that name.
 */
using System.Collections.Generic;

/// <summary>
/// エフェクト設定.
/// </summary>
public class AttackEffectSetting
{
	/// <summary>
	/// エフェクトファイル名 <エフェクトファイル名, エフェクト設定基本値>.
	/// </summary>
	public static Dictionary<string /*エフェクトファイル名*/, EffectSettingBase > effectSetting;
	
	/// <summary>
	/// クラス初期化.
	/// </summary>
	static AttackEffectSetting()
	{
		// The table is built in a local and stored in the static field only after every entry has
		// been added, so no reader ever sees a partly filled dictionary.
		var setting = new Dictionary<string, EffectSettingBase >();
		
		// Keys are effect file names and must be unique. Add throws on a repeated key, and a throw
		// here makes the whole class fail to initialise, so every later access to the type throws
		// as well. Each value is a new object built with an object initialiser.
		setting.Add("princessKyoka_01", new EffectSettingBase { frameCount = 8, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		// The sound name need not match the key. Here it does, but many entries below reuse one
		// sound under several effect names.
		setting.Add("fire01", new EffectSettingBase { frameCount = 5, soundFileName = "fire01", soundVolume = 1.0f } );
		setting.Add("thunder01", new EffectSettingBase { frameCount = 5, soundFileName = "thunder01", soundVolume = 1.0f } );
		// Here the key and the sound file name differ: looking up "houcho02" yields frameCount 5
		// and soundFileName "egg02_". The same sound is also used by "ax" and "egg02".
		setting.Add("houcho02", new EffectSettingBase { frameCount = 5, soundFileName = "egg02_", soundVolume = 1.0f } );
		setting.Add("candycharlotte", new EffectSettingBase { frameCount = 7, soundFileName = "10_attack_", soundVolume = 1.0f } );
		setting.Add("candykyouka", new EffectSettingBase { frameCount = 8, soundFileName = "magican_tact", soundVolume = 1.0f } );
		setting.Add("candysanae", new EffectSettingBase { frameCount = 8, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("idolkyouka", new EffectSettingBase { frameCount = 5, soundFileName = "10_attack_", soundVolume = 1.0f } );
		// Frame counts in this table range from 4 ("trainkyouka", "king_03") to 16
		// ("magican_magican5").
		setting.Add("darkFrame", new EffectSettingBase { frameCount = 11, soundFileName = "darkalice", soundVolume = 1.0f } );
		setting.Add("devil_manami", new EffectSettingBase { frameCount = 15, soundFileName = "10_attack_", soundVolume = 1.0f } );
		setting.Add("candymanami", new EffectSettingBase { frameCount = 10, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("wind_anime", new EffectSettingBase { frameCount = 5, soundFileName = "bills", soundVolume = 1.0f } );
		setting.Add("angel_sakura", new EffectSettingBase { frameCount = 14, soundFileName = "magican_tact", soundVolume = 1.0f } );
		setting.Add("princessSakura_01", new EffectSettingBase { frameCount = 13, soundFileName = "hit14_b_", soundVolume = 1.0f } );
		setting.Add("princessCharlotte_01", new EffectSettingBase { frameCount = 8, soundFileName = "explosion01", soundVolume = 1.0f } );
		setting.Add("king_04", new EffectSettingBase { frameCount = 9, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("magican_butterfly", new EffectSettingBase { frameCount = 10, soundFileName = "thunder01", soundVolume = 1.0f } );
		setting.Add("ax", new EffectSettingBase { frameCount = 8, soundFileName = "egg02_", soundVolume = 1.0f } );
		// Keys are matched with the dictionary's default string comparer, which is case-sensitive.
		// "Raila" must therefore be looked up with the capital R, and "CandySakura" is a separate
		// entry from the lower-case "candy" keys.
		setting.Add("Raila", new EffectSettingBase { frameCount = 15, soundFileName = "SE_0001_", soundVolume = 1.0f } );
		// "thunder01", "thunder02", "thunder04" and "magican_butterfly" all play the sound
		// "thunder01" but differ in frame count (5, 10, 6 and 10).
		setting.Add("thunder02", new EffectSettingBase { frameCount = 10, soundFileName = "thunder01", soundVolume = 1.0f } );
		setting.Add("thunder04", new EffectSettingBase { frameCount = 6, soundFileName = "thunder01", soundVolume = 1.0f } );
		setting.Add("spear03", new EffectSettingBase { frameCount = 5, soundFileName = "spear04_", soundVolume = 1.0f } );
		setting.Add("billsGreen", new EffectSettingBase { frameCount = 12, soundFileName = "bills", soundVolume = 1.0f } );
		setting.Add("magican_magican", new EffectSettingBase { frameCount = 14, soundFileName = "magican_magican", soundVolume = 1.0f } );
		setting.Add("magican_bule", new EffectSettingBase { frameCount = 8, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("magican_magican5", new EffectSettingBase { frameCount = 16, soundFileName = "magican_snow", soundVolume = 1.0f } );
		// A sound name can equal one key while also serving another: "magican_snow" (13 frames)
		// and "magican_magican5" (16 frames) share the sound "magican_snow".
		setting.Add("magican_snow", new EffectSettingBase { frameCount = 13, soundFileName = "magican_snow", soundVolume = 1.0f } );
		setting.Add("devil_charlotte", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("twinGun02", new EffectSettingBase { frameCount = 8, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("sword8", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0001_", soundVolume = 1.0f } );
		setting.Add("pirates_kyouka", new EffectSettingBase { frameCount = 9, soundFileName = "magican_lantern", soundVolume = 1.0f } );
		setting.Add("trainkyouka", new EffectSettingBase { frameCount = 4, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("kippu_anime", new EffectSettingBase { frameCount = 11, soundFileName = "beamSaber01", soundVolume = 1.0f } );
		setting.Add("bazooka01", new EffectSettingBase { frameCount = 8, soundFileName = "bazooka01", soundVolume = 1.0f } );
		setting.Add("king_03", new EffectSettingBase { frameCount = 4, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("candyHammer", new EffectSettingBase { frameCount = 6, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("magican_olivia", new EffectSettingBase { frameCount = 6, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("idol_magican", new EffectSettingBase { frameCount = 10, soundFileName = "magican_tact", soundVolume = 1.0f } );
		// "darkalice" is both a key here and the sound for "darkFrame", "mikoto" and
		// "TrainidolCharlotte".
		setting.Add("darkalice", new EffectSettingBase { frameCount = 8, soundFileName = "darkalice", soundVolume = 1.0f } );
		setting.Add("mikoto", new EffectSettingBase { frameCount = 6, soundFileName = "darkalice", soundVolume = 1.0f } );
		setting.Add("Mei", new EffectSettingBase { frameCount = 6, soundFileName = "magican_lantern", soundVolume = 1.0f } );
		setting.Add("magican_lauren", new EffectSettingBase { frameCount = 8, soundFileName = "fire4", soundVolume = 1.0f } );
		setting.Add("magical01", new EffectSettingBase { frameCount = 13, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("magican_riley", new EffectSettingBase { frameCount = 6, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("cream", new EffectSettingBase { frameCount = 15, soundFileName = "10_attack_", soundVolume = 1.0f } );
		setting.Add("hammer01", new EffectSettingBase { frameCount = 5, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("hammer03", new EffectSettingBase { frameCount = 6, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("magican_magican4", new EffectSettingBase { frameCount = 15, soundFileName = "magican_mel_", soundVolume = 1.0f } );
		setting.Add("farm_cat", new EffectSettingBase { frameCount = 7, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("magican_mel", new EffectSettingBase { frameCount = 10, soundFileName = "magican_mel_", soundVolume = 1.0f } );
		setting.Add("enomoto_su", new EffectSettingBase { frameCount = 6, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("kyouka_su", new EffectSettingBase { frameCount = 7, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		// The order of these Add calls has no effect on lookups. A new effect can go anywhere in
		// the list as long as its key is not already used.
		setting.Add("bombard01", new EffectSettingBase { frameCount = 5, soundFileName = "bazooka02_", soundVolume = 1.0f } );
		setting.Add("hammer02", new EffectSettingBase { frameCount = 5, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("egg02", new EffectSettingBase { frameCount = 11, soundFileName = "egg02_", soundVolume = 1.0f } );
		setting.Add("houcho01", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("misia", new EffectSettingBase { frameCount = 8, soundFileName = "misia", soundVolume = 1.0f } );
		setting.Add("melon", new EffectSettingBase { frameCount = 13, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("magican_tact", new EffectSettingBase { frameCount = 14, soundFileName = "magican_tact", soundVolume = 1.0f } );
		setting.Add("fire4", new EffectSettingBase { frameCount = 8, soundFileName = "fire4", soundVolume = 1.0f } );
		setting.Add("sword01", new EffectSettingBase { frameCount = 5, soundFileName = "sword01", soundVolume = 1.0f } );
		setting.Add("souken01", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("CandySakura", new EffectSettingBase { frameCount = 6, soundFileName = "hammer03_", soundVolume = 1.0f } );
		setting.Add("PinkLaser", new EffectSettingBase { frameCount = 6, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("TrainidolCharlotte", new EffectSettingBase { frameCount = 5, soundFileName = "darkalice", soundVolume = 1.0f } );
		setting.Add("bazooka02", new EffectSettingBase { frameCount = 5, soundFileName = "bazooka02_", soundVolume = 1.0f } );
		setting.Add("beron", new EffectSettingBase { frameCount = 8, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("hasami", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0001_", soundVolume = 1.0f } );
		setting.Add("magican_lantern", new EffectSettingBase { frameCount = 14, soundFileName = "magican_lantern", soundVolume = 1.0f } );
		setting.Add("spear04", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("sword04", new EffectSettingBase { frameCount = 10, soundFileName = "SE_0009_take02", soundVolume = 1.0f } );
		setting.Add("twinGun01", new EffectSettingBase { frameCount = 5, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		setting.Add("twinGun03", new EffectSettingBase { frameCount = 8, soundFileName = "SE_0002_", soundVolume = 1.0f } );
		
		// Indexing this dictionary with a name not added above throws KeyNotFoundException, while
		// TryGetValue returns false instead. The field is not readonly, so assigning a new
		// dictionary replaces the whole table for all callers.
		effectSetting = setting;
	}
	
	
	/// <summary>
	/// エフェクト設定基本値
	/// </summary>
	public class EffectSettingBase
	{
		public int			frameCount;		// エフェクトフレーム数
		/// <summary>
		/// Name of a sound resource, not a path. Several effects share one value.
		/// </summary>
		public string		soundFileName;	// サウンドリソースファイル
		/// <summary>
		/// Every entry in the table sets this to 1.0f.
		/// </summary>
		public float			soundVolume;	// サウンドボリューム
	}
}
