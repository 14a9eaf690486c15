/// <summary>
/// Raid boss values shared by the scenes.
/// </summary>
public class RaidBossScene {
	/// <summary>
	/// Champion crown of a user (RaidBoss2.GetChampionCrownStatus); 0 means none, any other value
	/// picks the sprite "Crown_" + value.
	/// </summary>
	public enum CrownStatus {
		ThisTop = 1,
		Chanpion = 2,
		SilverCrouwn = 3,
		PlathnaCrouwn = 4,
		GoldCrouwn = 5,
	}
}
