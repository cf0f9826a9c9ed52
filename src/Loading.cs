/*
 * Shows a brief loading screen: preloads an AdMob interstitial, initializes Unity Ads where
 * supported, then shows one ad and loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Loading : MonoBehaviour  {

	#region MonoBehaviour Functions
	void Start() {
		AdmobAd.Instance ().LoadInterstitialAd (true);
		if (Advertisement.isSupported) {
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		} else {
			Debug.Log ("Platform not supported");
		}
		// WaitForSeconds uses scaled time, so a zero timeScale left over from a paused scene would
		// stall the coroutine.
		Time.timeScale = 1f;

		StartCoroutine(LoadingScreen());
	}

	void Update() {
	}
	#endregion


	#region Coroutines
	IEnumerator LoadingScreen() {
		yield return new WaitForSeconds(0.1f);
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			// Used when Unity Ads has no ad ready; another interstitial is requested right after
			// showing.
			AdmobAd.Instance ().ShowInterstitialAd ();
			AdmobAd.Instance ().LoadInterstitialAd (true);
		}

		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("MainMenu");
	}
	#endregion
}
