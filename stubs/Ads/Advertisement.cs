// Stand-in for the Unity Ads service (not rebuilt): no ad is shown; an ad counts as ready once
// Initialize has been called.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static bool initialized;
		public static bool isSupported { get { return true; } }
		public static void Initialize (string gameId) { initialized = true; }
		public static bool IsReady () { return initialized; }
	}
}
