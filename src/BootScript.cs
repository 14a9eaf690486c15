/*
 * Boot layout that resets the time scale, keeps FabricInit and CrashlyticsInit across scene loads,
 * then opens the library's first scene.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using L2 = com.dornetro.unityLibraries.L2;

public class BootScript : L2_LayoutController
{
	public override void Initialize()
	{
		isFirstLayout = true;
		
		Time.timeScale = 1;
		DontDestroyOnLoad (GameObject.Find ("FabricInit"));
		DontDestroyOnLoad(GameObject.Find ("CrashlyticsInit"));
	}
	
	public override void OnActiveLayout()
	{
		L2.Control.ChangeScene (L2_Initializer.gameFirstSceneName,string.Empty, false);
		return;
	}
}
