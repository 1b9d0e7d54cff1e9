// Stand-in for the ad service's controller: it shows no ad; each request writes one line to the log.
using UnityEngine;

public class AdsController
{
	public static AdsController instance = new AdsController ();

	public void ShowBannerTR () => Debug.Log ("Ad asked for: banner, top right");
	public void ShowIntertestial () => Debug.Log ("Ad asked for: interstitial");
}
