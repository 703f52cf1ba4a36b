/*
 * Requests a 320x50 banner on Start and hides it on any frame where pAdDisable is 1. Only the
 * callback logged as no-ad-available decides visibility: it shows the banner when pAdDisable is 0
 * and hides it otherwise. The filled callback only logs, and showAdS shows the banner on demand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TapsellSDK;

public class tapsellSbaner : MonoBehaviour {

	public static bool bannerIsHidden = true;
	public static string bannerZoneId = "YOUR_TAPSELL_BANNER_ZONE_ID";
	// Use this for initialization
	void Start () {
		Tapsell.initialize("YOUR_TAPSELL_APP_KEY");
		Debug.Log("Tapsell Version: " + Tapsell.getVersion());
		Tapsell.setPermissionHandlerConfig (1);

		Tapsell.requestBannerAd (bannerZoneId,
			BannerType.BANNER_320x50,
			Gravity.BOTTOM,
			Gravity.CENTER,
			delegate (string zoneId) {
				Debug.Log ("Action: onBannerRequestFilledAction");
			},
			delegate (string zoneId) {
				Debug.Log ("Action: onNoBannerAdAvailableAction");
				if(PlayerPrefs.GetInt("pAdDisable")==0){
				Tapsell.showBannerAd (bannerZoneId);
				}else{
					Tapsell.hideBannerAd (bannerZoneId);
				}
			},
			delegate (TapsellError tapsellError) {
				Debug.Log ("Action: onBannerAdErrorAction");

			},
			delegate (string zoneId) {
				Debug.Log ("Action: onNoNetworkAction");
			},
			delegate (string zoneId) {
				Debug.Log ("Action: onHideBannerAction");
			});

	}

	void Update(){

// Checked every frame, so setting pAdDisable to 1 at runtime hides the banner without a restart.
if(PlayerPrefs.GetInt("pAdDisable")==1){
			Tapsell.hideBannerAd (bannerZoneId);

		}


	}

	public void showAdS(){
		Tapsell.showBannerAd (bannerZoneId);
	}
}
