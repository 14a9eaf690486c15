/*
 * Unity component whose lifecycle methods and reward callback have empty bodies.
 */
using UnityEngine;
using System.Collections;
using com.dornetro.unityLibraries.L2;

public class MovieAdCallBack : MonoBehaviour {


	void Awake () {
	}

	void Update () {
	}

	private void MovieRewardCallback(ArrayList vars) {
	}


}
