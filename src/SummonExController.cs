using UnityEngine;

/// <summary>
/// An Ex character the player does not own yet, summoned into the stage battle for a while by
/// SummonExManager: a GirlController at the character's level 0 that attacks only between
/// SetStart and SetEnd (TapAttack and TF come from GirlController).
/// </summary>
public class SummonExController : GirlController {

	public void Initialize(string characterId){
		Reset(0, characterId, true);
		PositionAdjust();
		enabeleBattleAction = false;
		gameObject.SetActive(false);
	}

	public void SetStart(){
		gameObject.SetActive(true);
		enabeleBattleAction = true;
	}

	public void SetEnd(){
		enabeleBattleAction = false;
		TaskAllClear();
		gameObject.SetActive(false);
	}
}
