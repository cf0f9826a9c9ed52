// Stand-in for the AdMob plug-in (ad services are not rebuilt): an interstitial is shown, as a
// printed line, only once loaded.
namespace AdmobAdLib {
}

public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();
	public bool interstitialLoaded;

	public static AdmobAd Instance() { return instance; }
	public void LoadInterstitialAd(bool testing) { interstitialLoaded = true; }

	public void ShowInterstitialAd() {
		if (interstitialLoaded) {
			interstitialLoaded = false;
			UnityEngine.Debug.Log("AdMob interstitial shown");
		}
	}
}
