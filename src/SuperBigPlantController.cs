using UnityEngine;

/// <summary>
/// A super-big soil (1 to 4): grows the super big seeds the same way as BigPlantController, on
/// the super-big soil data.
/// </summary>
public class SuperBigPlantController : BigPlantController {

	protected override void Register() { FarmManager.SetSuperBigPlantContoller(soilNumber, this); }
	protected override string GetSeedId() { return UserData.Farm_GetSuperBigSoilSeedId(soilNumber); }
	protected override void ClearSeed() { UserData.Farm_SetSuperBigSoilSeedId(soilNumber, string.Empty); }
	protected override int GetSetTime() { return UserData.Farm_GetSuperBigSoilSetTime(soilNumber); }
	protected override int GetGrowStartTime() { return UserData.Farm_GetSuperBigSoilGrowStartTime(soilNumber); }
	protected override void SetGrowStartTime(int unixTime) { UserData.Farm_SetSuperBigSoilGrowStartTime(soilNumber, unixTime); }
}
