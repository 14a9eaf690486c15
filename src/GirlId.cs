/// <summary>
/// Ids of the version 2 characters whose prefab effects RaidBoss2GirlManager thins out; the names
/// are the girl id strings (GirlId.Ver2Ruby.ToString() == "Ver2Ruby").
/// </summary>
public enum GirlId {
	Ver2Amaterasu,
	Ver2Tsukuyomi,
	Ver2Ruby,
	Ver2Diamond,
	Ver2Emerald,
	Ver2Raijin,
	Ver2Fujin,
	Ver2Michael,
	Ver2Uriel,
	Ver2Gabriel,
}
