/*
 * Plays a rewarded video on request and pays out when it completes. playVideoRewarded first
 * initializes the SDK and installs the reward listener, then requests an ad. The request's
 * callbacks show the ad, log, or open pInternet when there is no network. The listener calls
 * rewardPlayer only for a completed ad.
 */
using UnityEngine;
using UnityEngine.UI;

using TapsellSDK;

public class VideoRewarded : MonoBehaviour {


	public GameObject pInternet,pReward,pRewardcomplete;
	public GameObject dayState;
	public int hourVar,dayVar,lastHourVar,lastDayVarCoin,videoCountCoin,videoCountCoinPM;
	public GameObject popUp;
	public int currentCoin;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}




	public void playVideoRewarded(){

		// Runs before every request, so initialization and the reward listener are set again on
		// each button press.
		initialzeAds ();
		Tapsell.requestAd ("YOUR_REWARDED_ZONE_ID", true,
			(TapsellAd result) => {
				Debug.Log ("Action: onAdAvailable");
				TapsellShowOptions options = new TapsellShowOptions ();
				options.backDisabled = false;
				options.immersiveMode = false;
				options.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
				options.showDialog = true;
				Tapsell.showAd (result, options);
			},
			(string zoneId) => {
				Debug.Log ("No Ad Available");
			},
			(TapsellError error) => {
				Debug.Log (error.error);
			},
			(string zoneId) => {
				Debug.Log ("No Network");
				pInternet.SetActive (true);
			},
			(TapsellAd result) => {
				Debug.Log ("Expiring");
			});
	}

	private void initialzeAds(){
		Tapsell.initialize ("YOUR_TAPSELL_APP_KEY");
		Tapsell.setRewardListener ((TapsellAdFinishedResult result) => {
			if (result.completed) {
				rewardPlayer ();
				pRewardcomplete.SetActive (true);
			}
		});
	}




	/// <summary>
	/// Grants a flat 250 to pcurrentCoin, the coin key the game reads. It also decrements
	/// pRewardCount, then saves.
	/// </summary>
	public void rewardPlayer(){

		int currentCoinA = PlayerPrefs.GetInt("pcurrentCoin")+250;

		PlayerPrefs.SetInt("pcurrentCoin", currentCoinA);

// PlayerPrefs.GetInt returns 0 for a missing key, so the first reward on a fresh install stores -1
// here.
int currentRewardCount = PlayerPrefs.GetInt("pRewardCount")-1;

		PlayerPrefs.SetInt("pRewardCount", currentRewardCount);


		PlayerPrefs.Save();

	}

}
