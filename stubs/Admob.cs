// Plain stand-in for the admob ad plugin, which can't be had here: with no network, an interstitial
// is ready as soon as it is loaded, and ads are printed, not shown.
using System;

namespace admob {
	public enum AdSize { SmartBanner }
	public enum AdPosition { BOTTOM_CENTER }

	public class Admob {
		static Admob instance = new Admob ();
		string bannerId, interstitialId;
		bool ready;
		public static Admob Instance () { return instance; }
		public void initAdmob (string bannerId, string interstitialId) {
			this.bannerId = bannerId;
			this.interstitialId = interstitialId;
		}
		public void showBannerRelative (AdSize size, AdPosition position, int marginY) { Console.WriteLine ("banner " + size + " at " + position + ": " + bannerId); }
		public void loadInterstitial () { ready = true; }
		public bool isInterstitialReady () { return ready; }
		public void showInterstitial () {
			Console.WriteLine ("interstitial " + interstitialId);
			ready = false;
		}
	}
}
