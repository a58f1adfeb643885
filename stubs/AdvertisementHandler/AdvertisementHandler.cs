// Plain stand-in for the app's advertisement plugin (an ad service is not rebuilt): prints what the
// ad banner would do.
using UnityEngine.StandIn;

public static class AdvertisementHandler
{
	public static void ShowAds() { Engine.Log("[ads] show"); }
	public static void HideAds() { Engine.Log("[ads] hide"); }
}
