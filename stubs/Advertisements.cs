// Stand-in for the ads SDK, which can't be had here: no ad network is called. Initialize marks the SDK ready,
// and Show prints the placement that an ad would fill.
using System;

namespace UnityEngine.Advertisements {

public static class Advertisement {
	public static bool isInitialized { get; private set; }
	public static void Initialize(string gameId)
	{
		isInitialized = true;
		Console.WriteLine("ads: initialized " + gameId);
	}
	public static bool IsReady(string placementId) { return isInitialized; }
	public static void Show(string placementId) { Console.WriteLine("ad: " + placementId); }
}
}
