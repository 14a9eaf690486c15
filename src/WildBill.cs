
/// <summary>
/// Wild bill (money bundle) slots of the farm. The status stored per slot in UserData
/// ("wildBillStatus_N") is the bundle size that WildBillContorller.SetOnField shows: 0 is an
/// empty slot, 1 to 3 the small, middle and large bundle.
/// </summary>
public class WildBill {

	public enum Status {
		/// <summary>
		/// A small bundle put on every slot at the first boot, so a new player finds bundles to tap.
		/// </summary>
		GuideRequested = 1,
	}
}
