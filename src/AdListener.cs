/*
 * Receives banner-ad callbacks from the Java ad client through an AndroidJavaProxy; each method
 * the Java side invokes by name only writes a log line.
 */
using UnityEngine;

public class AdListener : AndroidJavaProxy
{
	public AdListener() : base("ir.adad.client.AdListener") {}

	void onAdLoaded()
	{
		Debug.Log("Banner ad loaded");
	}

	void onAdFailedToLoad()
	{
		Debug.Log("Banner ad failed to load");
	}

	void onMessageReceive(string message)
	{
		Debug.Log("Message recived: " + message);
	}

	void onRemoveAdsRequested()
	{
		Debug.Log("Banner Ad, remove ads requested");
	}
}
