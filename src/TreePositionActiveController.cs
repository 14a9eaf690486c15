/*
 * Turns the direct "Tree" children on or off by screen position. Awake collects those children
 * once. Update waits until the farm manager exists, then on a randomized timer runs
 * PositionActive. PositionActive sets each tree's active state from FarmManager.IsInScreen, using
 * the tree's position relative to this object's parent and a 0.5f margin.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreePositionActiveController : MonoBehaviour {

	Transform TF;
	List<Tree> trees;
	/// <summary>
	/// The first check comes after 0.1s. Each later interval is drawn from 0.2 to 0.25s.
	/// </summary>
	float positionActiveCheckWait = 0.1f;

	/**************************************************************************/
	public class Tree{
		public GameObject GO;
		public Transform TF;
	}
	/**************************************************************************/
	public TreePositionActiveController () {
	}
	/**************************************************************************/
	public void Awake () {
		trees = new List<Tree>();

		TF = transform;
		int len = TF.childCount;
		for(int i = 0; i < len; i++) {
			Transform child = TF.GetChild(i);
			// Only direct children named exactly "Tree" are tracked. Children added after Awake
			// are ignored.
			if(child.name == "Tree") {
				Tree tree = new Tree();
				tree.GO = child.gameObject;
				tree.TF = child;
				trees.Add(tree);
			}
		}
	}
	/**************************************************************************/
	void Start () {
	}
	/**************************************************************************/
	void Update () {
		if(Layout_Farm.farmManager == null) {
			return;
		}

		// 木画像位置チェック　場外でアクティブOFF
		positionActiveCheckWait -= Time.deltaTime;
		if(positionActiveCheckWait < 0) {
			positionActiveCheckWait = Random.Range(0.2f, 0.25f);
			PositionActive();
		}
	}
	/**************************************************************************/
	void PositionActive () {
		foreach(Tree tree in trees) {
			// Adds the two local positions without this object's scale or rotation. For example,
			// parent x 3 plus tree x 1.5 gives 4.5.
			tree.GO.SetActive(FarmManager.IsInScreen(TF.localPosition.x + tree.TF.localPosition.x, TF.localPosition.y + tree.TF.localPosition.y, 0.5f));
		}
	}
	/**************************************************************************/
}
