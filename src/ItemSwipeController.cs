/*
 * While enableSwipe is set, each frame flicks every active falling item, item box and seed whose
 * horizontal position lies within 70 units of the pointer. Only x is compared, so an item's height
 * on screen does not matter.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using Input = com.dornetro.unityLibraries.L2.Input;

public class ItemSwipeController : MonoBehaviour {

    public bool enableSwipe = false;

    Vector3 mousePosition;

    int childCount = 0;
    FallItemController[] fallItem;
    FallItemBoxController[] fallItemBox;
    FallSeedController[] fallSeed;

    Transform fallFoodTransform;
    Vector3 fallFoodPosition;

    void Update() {

        if (enableSwipe == false) {
            return;
        }

        mousePosition = Input.GetMousePosition();


        // Instances are fetched every frame, so items spawned since the last frame are covered. An
        // item that stays in range is flicked again on each frame it remains there.
        fallItem = FallItemController.GetInstances();
        foreach (var singleFall in fallItem) {
            if (singleFall.GO.activeSelf == false) {
                continue;
            }
            fallFoodPosition = singleFall.TF.localPosition;
            // Both bounds are strict: with the pointer at x 200, only positions strictly between
            // 130 and 270 count.
            if (fallFoodPosition.x > mousePosition.x - 70 && fallFoodPosition.x < mousePosition.x + 70) {
                singleFall.Flic();
            }
        }

        fallItemBox = FallItemBoxController.GetInstances();
        foreach (var singleFall in fallItemBox) {
            if (singleFall.GO.activeSelf == false) {
                continue;
            }
            fallFoodPosition = singleFall.TF.localPosition;
            if (fallFoodPosition.x > mousePosition.x - 70 && fallFoodPosition.x < mousePosition.x + 70) {
                singleFall.Flic();
            }
        }

        fallSeed = FallSeedController.GetInstances();
        foreach (var singleFall in fallSeed) {
            if (singleFall.GO.activeSelf == false) {
                continue;
            }
            fallFoodPosition = singleFall.TF.localPosition;
            if (fallFoodPosition.x > mousePosition.x - 70 && fallFoodPosition.x < mousePosition.x + 70) {
                singleFall.Flic();
            }
        }
    }
}
