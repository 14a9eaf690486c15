/*
 * Totals special-attack effects into one result. For each non-null setting, tap damage times
 * value1 is added to totalDamage, and value2 truncated to int is added to maxDeadEnemyCount.
 */
using System;

public class SpecialAttack
{
	public class SpecialAttackImageSetting{
		public string cutInGirlImage;
		public string cutInBaseImage;
		public string effectPrefabName;
	}

	public class SpecialAttackSetting{
		public Type type;
		public float value1;
		public float value2;
	}

	public class SpecialAttackResult{
		public long totalDamage;
		public int maxDeadEnemyCount;
	}

	public enum Type{
		TapDamage,
	}

	//タップダメージの倍率とボーナスキル個数
	public static SpecialAttackResult SpecialAttackFire(long tapAttackDamage,SpecialAttackSetting[] specialAttackSetting){
		var pResult = new SpecialAttackResult ();

		pResult.totalDamage = 0;
		pResult.maxDeadEnemyCount = 0;

		foreach (var s in specialAttackSetting) {
			if (s == null) {
				continue;
			}
			// Multiplies in double and then truncates, so damage 1000 with value1 1.5 adds 1500.
			pResult.totalDamage += (long)((double)tapAttackDamage * (double)s.value1);
			pResult.maxDeadEnemyCount += (int)s.value2;
		}

		return pResult;
	}
}
