using UnityEngine;

/// <summary>
/// Repeats the Ads setup without the banner; the interstitial shows only if ready at once after
/// loading.
/// </summary>
public class Interstitial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000",   // banner ad unit id
		                                 "ca-app-pub-0000000000000000/1111111111"); // interstitial ad unit id
		admob.Admob.Instance().loadInterstitial();
		if ( admob.Admob.Instance().isInterstitialReady() )
			admob.Admob.Instance().showInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
