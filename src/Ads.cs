using UnityEngine;

/// <summary>
/// Starts the ad plugin when this component starts, places a bottom banner and tries to show an
/// interstitial.
/// </summary>
public class Ads : MonoBehaviour {//monobahaviour  class give us many methods which are not apuire as in our native programing like C++
	// Use this for initialization
	void Start () {
		admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000",   // banner ad unit id
		                                 "ca-app-pub-0000000000000000/1111111111"); // interstitial ad unit id
		admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0); //placing banner 
		
		admob.Admob.Instance().loadInterstitial();
		// The interstitial shows only if it is already ready on this same frame, right after the
		// load request.
		if ( admob.Admob.Instance().isInterstitialReady() )			{admob.Admob.Instance().showInterstitial();	}
	} //end of start function
	
	// Update is called once per frame
	void Update () {
		
	} //end of update function
}
