/*
 * Plays an interstitial ad through Advertisement.Show whenever ShowInterstitial is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowInterstitialAds : MonoBehaviour
{
	public void ShowInterstitial (){
		Advertisement.Show ();
	}
}
