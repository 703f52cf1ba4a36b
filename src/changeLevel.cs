/*
 * Offers a rewarded video through the Tapsell SDK; watching it to the end sends the player to a
 * random level. Start enables this only when the saved game type is 2. reqVideo asks for an ad,
 * and when one arrives it is stored in the static adl and the play button is unlocked. videoPlay
 * then shows that stored ad.
 */
using UnityEngine;
using UnityEngine.UI;
using TapsellSDK;

public class changeLevel : MonoBehaviour
{

	public int nextLevel;
	public int leagueLevel;

	public GameObject VideoHelpButton;

	public GameObject videoPanel;
	public GameObject playButton;
	public GameObject gManager;

	public  static TapsellAd adl = null;


	void OnEnable ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// The key includes a leading space and matches the key dailyChallangeLevel writes.
		if (PlayerPrefs.GetInt (" pGameType") == 2) {
			VideoHelpButton.SetActive (true);
			videoIntial ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void videoIntial ()
	{

		Tapsell.initialize ("YOUR_TAPSELL_APP_KEY");




		Debug.Log ("Tapsell Version: " + Tapsell.getVersion ());

		Tapsell.setDebugMode (false);
		Tapsell.setPermissionHandlerConfig (1);
		// Only completed views are rewarded; other results leave the saved level unchanged.
		Tapsell.setRewardListener (delegate(TapsellAdFinishedResult result) {
			if (result.completed) {
				
				// Integer Random.Range excludes its upper bound, so the arena is 1 to 6 and the
				// level is 25 to 194.
				int rndArena = Random.Range (1, 7);

				if (rndArena == 7)
					rndArena = 6;
				
				nextLevel = Random.Range (25, 195);
				PlayerPrefs.SetInt ("pCurrentLevel", nextLevel);

				// The same arena and level are written to both the normal and the league keys
				// before the scene loads.
				PlayerPrefs.SetInt ("pArenaNum", rndArena);
				PlayerPrefs.SetInt ("pLeagueArenaNum", rndArena);
				PlayerPrefs.SetInt ("pNextLevel", nextLevel);
				PlayerPrefs.SetInt ("pLeagueNextLevel", nextLevel);
				videoPanel.SetActive (false);

				Application.LoadLevel ("level_01");
				
			}

		});

	}




	public void reqVideo ()
	{

		requestAd ("YOUR_TAPSELL_ZONE_ID", true);

	}

	public void videoPlay ()
	{
		TapsellShowOptions options = new TapsellShowOptions ();
		options.backDisabled = false;
		options.immersiveMode = false;
		options.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
		options.showDialog = true;
		Tapsell.showAd (adl, options);

	}


	private void requestAd (string zone, bool cached)
	{

		Tapsell.requestAd (zone,
			cached,
			delegate(TapsellAd result) {
				Debug.Log ("Action: onAdAvailable");
				// adl starts null and is static, so a loaded ad stays available to videoPlay
				// across instances; this is the only place the play button is enabled.
				adl = result;
				playButton.GetComponent<Button> ().enabled = true;
				playButton.GetComponent<Image> ().color = Color.white;
			},
			delegate(string zoneId) {
				Debug.Log ("No Ad Available");
			},
			delegate(TapsellError error) {
				Debug.Log (error.error);
			},
			delegate(string zoneId) {
				Debug.Log ("No Network");
			},
			delegate(TapsellAd result) {
				Debug.Log ("Expiring");
			});
	}


}
