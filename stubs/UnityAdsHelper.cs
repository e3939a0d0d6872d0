// Stand-in for the ads helper: it never shows an ad, it only counts the requests.
public static class UnityAdsHelper {
	public static int requests;

	public static void ShowAd () {
		requests++;
	}
}
