/*
 * Keeps a hidden template bar and a parent for clones in statics, and Initialize hands the parade
 * object to FlyingGoldController. NewGoldBar clones the template under that parent and starts its
 * flight, so Initialize must run first.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using com.dornetro.unityLibraries.L2;

public class FlyingGoldManager : L2_MonoBehaviour
{

    public void Initialize()
    {
        TF = this.transform;
        baseGO = TF.Find("FlyingGoldBarBase").gameObject;
        parentTF = TF.Find("FlyingGoldBarParent");
		
        baseGO.SetActive(false);

       	FlyingGoldController.paradeObject = TF.parent.parent.parent.parent.Find("ParadeObject");  //  ハードにそのまま触るのでここは安全性はいらない
    }

	public static void NewGoldBar(){
		GameObject newGold = (GameObject)Instantiate(baseGO);
        Transform newTF = newGold.transform;
        newTF.parent = parentTF;
		newTF.GetComponent<FlyingGoldController>().Initialize();
	}

    Transform TF;
    static GameObject baseGO;
    static Transform parentTF;
}
