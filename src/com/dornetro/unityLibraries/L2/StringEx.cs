namespace com.dornetro.unityLibraries.L2 {
	// Imported by name (ShopContoller.cs); the game takes nothing from it.
	public static class StringEx {
	}
}
