/*
 * Replaces FarmManager.plantController with an empty dictionary, then calls AwakeByAwaker on each
 * plant object found under this transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlantAwaker : MonoBehaviour {
    private Transform TF;

    public void Initialize() {
        FarmManager.plantController = new Dictionary<string, PlantController>();

        TF = transform;

        Dictionary<string, FarmSetting.PlantSettingBase> plants = FarmSetting.GetAllPlantSetting();
        foreach (KeyValuePair<string, FarmSetting.PlantSettingBase> KV in plants) {
            // For a setting key K, the children are "K/K_1" up to "K/K_n", where n is the length
            // of buyableFarmLevel. If a child is missing, Find returns null and GetComponent
            // throws.
            for (int i = 1; i <= KV.Value.buyableFarmLevel.Length; i++) { 
                TF.Find(KV.Key + "/" + KV.Key + "_" + i).GetComponent<PlantController>().AwakeByAwaker();
            }
        }
    }
}
