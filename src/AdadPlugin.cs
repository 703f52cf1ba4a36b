/*
 * Sets up the Android banner ad through JNI on Start and keeps its visibility in step with the
 * pAdDisable preference. Initinalize stores the current activity and the plugin singleton in
 * static fields that every other method calls through, so it must run first. Update re-enables the
 * banner every frame while pAdDisable is 0; on the first frame it reads a nonzero value it
 * disables the banner and latches adTest, which stops the checks.
 */
using UnityEngine;


public class AdadPlugin : MonoBehaviour {

	public static AndroidJavaObject activity = null;
	public static AndroidJavaClass pluginClass = null;
	public static AndroidJavaObject adadUnityObject = null;
	/// <summary>
	/// Static, so once one instance has initialized, later instances and scene reloads skip the JNI
	/// setup.
	/// </summary>
	public static bool adadInitialized = false;

	private bool adTest;

	void Awake () {

	}

	void Start () {
		adTest = false;

		Initinalize();
		CreateBannerAds(new AdListener());

		if (PlayerPrefs.GetInt ("pAdDisable") == 0) {
			EnableBannerAds ();
		} else {
			DisableBannerAds ();
		}


	}

	void Update(){
		if (adTest == false) {
			if (PlayerPrefs.GetInt ("pAdDisable") == 0) {
				EnableBannerAds ();
			} else {
				DisableBannerAds ();
				adTest = true;
			}
		}
	}

	public void Initinalize()
	{
		if(adadInitialized == false)
		{
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			pluginClass = new AndroidJavaClass("ir.adad.client.AdadUnityPlugin");
			if(pluginClass != null)
			{
				adadUnityObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
				adadUnityObject.Call("initializeAdad", activity);
				adadInitialized = true;
			}
		}
	}

	public void CreateBannerAds(AdListener listener)
	{
		adadUnityObject.Call("createBannerAds", activity, "center", "top", listener);
	}

	public void DisableBannerAds()
	{
		adadUnityObject.Call("disableBannerAds");
	}

	public void EnableBannerAds()
	{
		adadUnityObject.Call("enableBannerAds");
	}

	public void PrepareInterstitial()
	{
		adadUnityObject.Call("prepareInterstitial", new InterstitialAdListener());
	}

	public void ShowInterstitial()
	{
		adadUnityObject.Call("showInterstitial", activity);
	}


}
