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

	}

	private void initialzeAds(){
		 

	}




	/// <summary>
	/// Grants a flat 250 to totalCoin, which is not the pcurrentCoin key that timeManager uses. It
	/// also decrements pRewardCount, then saves.
	/// </summary>
	public void rewardPlayer(){

		int currentCoinA = PlayerPrefs.GetInt("totalCoin")+250;

		PlayerPrefs.SetInt("totalCoin", currentCoinA);

int currentRewardCount = PlayerPrefs.GetInt("pRewardCount")-1;

		PlayerPrefs.SetInt("pRewardCount", currentRewardCount);


		PlayerPrefs.Save();

	}

}
