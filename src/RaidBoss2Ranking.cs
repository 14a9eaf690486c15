/// <summary>
/// Ranking values of raid boss version 2.
/// </summary>
public class RaidBoss2Ranking {
	/// <summary>
	/// Which ranking Layout_RaidBoss2Ranking shows (its viewRankingIndex): boss is the current
	/// boss's ranking.
	/// </summary>
	public enum Rank {
		boss = 0,
	}
}
