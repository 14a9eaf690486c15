/*
 * Swaps in an enemy model and plays its named animator states. Reset must run before any
 * Set...Motion call: it destroys the previous model, instantiates the prefab named after the
 * enemy's imageFileName, puts it and every descendant on this object's layer, and finds the
 * Animator on the child of the same name.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;
using L2 = com.dornetro.unityLibraries.L2;

public class EnemyVer2MotionController : L2_MonoBehaviour{

	GameObject enemyGO;
	UnityEngine.Animator animator;

	RaidBoss2.EnemySettingBase realEnemyData;


	/// <summary>
	/// Reset looks the enemy's name up here with no fallback, so a name outside these two entries
	/// throws KeyNotFoundException.
	/// </summary>
	static Dictionary<string, Vector3> deadImagePosition = new Dictionary<string, Vector3>(){{"enemy_Ver2_Succubus", new Vector3(-65f , -376 , 0)},{"enemy_Ver2_Morrigan", new Vector3(-65f , -376 , 0)}};


	public void Reset(RaidBoss2.EnemySettingBase setEnemyData){
		realEnemyData = setEnemyData;
		if(enemyGO != null){
			Destroy(enemyGO);
		}

		enemyGO = (Instantiate(L2.Asset.Load(realEnemyData.imageFileName + "_Prefab",typeof(GameObject)) as GameObject)) as GameObject;
		enemyGO.transform.parent = transform;
		enemyGO.transform.localScale = new Vector3(0.65f , 0.65f , 0.65f );
		enemyGO.transform.localPosition = new Vector3(0 , 0 , 0 );

		///残念ながら子供全体に対して再帰的にレイヤーを設定する機能はないらしいので再帰させる
		SetChildrenLayer(enemyGO.transform , gameObject.layer );
		
		animator = enemyGO.transform.Find(realEnemyData.imageFileName).GetComponent<UnityEngine.Animator>();

		transform.parent.Find("Sprite").localPosition = deadImagePosition[realEnemyData.imageFileName];

	}

	public void SetDamageMotion(){
		//ダメージ90%をする時にする
		animator.Play(realEnemyData.imageFileName + "_Wait");
		// State names are imageFileName plus a suffix, so the prefab's controller needs _Wait,
		// _Damage and _Appearance states.
		animator.Play(realEnemyData.imageFileName + "_Damage");
		animator.speed = 1f;
	}

	public void SetWaitMotion(){
		//ダメージ90%をキャンセルしたるときはこっち
		//defaultがWaitだから使わないかも
		animator.Play(realEnemyData.imageFileName + "_Wait");
		animator.speed = 1f;


	}

	public void SetAppearanceMotion(){
		animator.Play(realEnemyData.imageFileName + "_Appearance");
		animator.speed = 1f;

	}

	/// <summary>
	/// Depth-first: sets the layer on targetTF, then on each child and that child's whole subtree.
	/// </summary>
	void SetChildrenLayer(Transform targetTF , int setLayer){
		targetTF.gameObject.layer = setLayer;

		foreach(Transform child in targetTF){
			SetChildrenLayer(child,setLayer);
		}
	}


}
