namespace com.dornetro.unityLibraries.L2 {
	// The L2 name of a layout (see L2_LayoutController).
	public class LayoutController : L2_LayoutController {
	}
}
