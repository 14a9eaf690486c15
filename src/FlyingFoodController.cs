using UnityEngine;

/// <summary>
/// Template of the food that flies on the farm (FlyingFood/FoodBase). The farm only prepares it:
/// the template is kept hidden so that it never shows on the field itself.
/// </summary>
public class FlyingFoodController : MonoBehaviour {

	public void Initialize() {
		gameObject.SetActive(false);
	}
}
