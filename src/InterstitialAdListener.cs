using UnityEngine;

/// <summary>
/// The Java side invokes these methods by name through the proxy, so each name must match the
/// ir.adad.client.InterstitialAdListener interface.
/// </summary>
public class InterstitialAdListener : AndroidJavaProxy
{
	public InterstitialAdListener() : base("ir.adad.client.InterstitialAdListener") {}

	void onAdLoaded()
	{
		Debug.Log("Interstitial ad loaded");
	}

	void onAdFailedToLoad()
	{
		Debug.Log("Interstitial ad failed to load");
	}

	void onMessageReceive(string message)
	{
		Debug.Log("Message recived: " + message);
	}

	void onRemoveAdsRequested()
	{
		Debug.Log("Interstitial Ad, remove ads requested");
	}

	void onInterstitialAdDisplayed()
	{
		Debug.Log("Interstitial ad displayed");
	}

	void onInterstitialClosed()
	{
		Debug.Log("Interstitial ad closed");
	}
}
