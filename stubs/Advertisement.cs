// Stand-in for the Unity Ads plug-in (ad services are not rebuilt): an ad is ready once the
// service is initialised, and showing one prints a line. A test may make it unsupported.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool isSupported = true, isInitialized;
		public static void Initialize(string gameId) { isInitialized = true; }
		public static bool IsReady() { return isInitialized; }
		public static void Show() { Debug.Log("Unity ad shown"); }
	}
}
