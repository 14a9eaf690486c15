/*
 * Rebuilds the shop objects under this transform. It empties FarmManager.shopContoller and
 * destroys the current children, then a coroutine instantiates one prefab for each shop whose
 * saved level is above 0 and sets up its controller over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopAwaker : MonoBehaviour {
    private Transform TF;

    public void Initialize() {
        FarmManager.shopContoller = new Dictionary<string, ShopContoller>();

        TF = this.transform;

        int count = TF.childCount;
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++) {
            objects[i] = TF.GetChild(i).gameObject;
        }

        foreach (GameObject shop in objects) {
            Destroy(shop);
        }

        StartCoroutine(SetShopInstance());
    }

    private IEnumerator SetShopInstance() {
        Dictionary<string, Dictionary<int, FarmSetting.ShopSettingBase>> shops = FarmSetting.GetAllShopSetting();
        foreach (KeyValuePair<string, Dictionary<int, FarmSetting.ShopSettingBase>> KV in shops) {
            if (UserData.Farm_GetShopLevel(KV.Key) == 0) { continue; }

            // The prefab name is the shop id at level 1 and the id plus "_" plus the level above
            // that, so level 3 gives "id_3".
            GameObject baseShop = (com.dornetro.unityLibraries.L2.Asset.Load((KV.Key + ((UserData.Farm_GetShopLevel(KV.Key) == 1 ? string.Empty : "_" + UserData.Farm_GetShopLevel(KV.Key)))), typeof(GameObject))) as GameObject;
            GameObject shopImageGO = Instantiate(baseShop) as GameObject;
            Transform shopImageTF = shopImageGO.transform;

            shopImageTF.parent = TF;
            shopImageTF.localScale = new Vector3(1f, 1f, 1f);
            shopImageTF.localPosition = baseShop.transform.localPosition;

            ShopContoller shopContoller = shopImageGO.GetComponent<ShopContoller>();
            // Setup spans several frames: AwakeByAwaker runs first, Initialize a frame later, and
            // road registration and Reset a frame after that. By then FarmManager.shopListOnRoad
            // must exist, and roadNumber must be between 0 and 18.
            shopContoller.AwakeByAwaker(KV.Key);
            yield return null;
            shopContoller.Initialize();
            FarmManager.shopListOnRoad[shopContoller.realShopData.roadNumber].Add(shopContoller);
            yield return null;
            shopContoller.Reset();

            yield return null;
        }

        yield return null;
    }
}
