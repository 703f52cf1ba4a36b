/*
 * Builds the level-select grid for one arena, pages through it, and lets the player lower the
 * arena's entry requirement by watching rewarded Tapsell video ads. Each time the panel is
 * enabled, OnEnable reads the saved coins, score and requirements from PlayerPrefs and decides
 * whether the requirement panel can be hidden. It then creates the button copies of levPref once,
 * and setPanel numbers them for the page that holds the last unlocked level. The same buttons in
 * levels are renumbered by nextPanrl and prePanrl rather than rebuilt. Each button's LevelSet then
 * reads its number and decides whether it is shown and playable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using ArabicSupport;
using System.Collections.Generic;
using TapsellSDK;
using UnityEngine.UI;
using System;

public class LevCreat : MonoBehaviour {

	/// <summary>
	/// PanelType is the 1-based arena index into levelCount and is handed to every button as its
	/// arena. arenaType selects which requirement and PlayerPrefs keys apply; the two are set
	/// separately.
	/// </summary>
	public int PanelType;
	public int arenaType;
	/// <summary>
	/// Level totals per arena, indexed by arena minus one. OnEnable refreshes only the PanelType
	/// entry from escManager.
	/// </summary>
	public List<int> levelCount;   
	public int maxPanel;

	public  GameObject levPref;
	public RectTransform parentPanel;

	public int pageNumber;
	public int currentPage;
	public int currentLev;

	public GameObject managers;

	public GameObject scoreText;
	public GameObject coinText;
	public GameObject reqPanel;

	public GameObject videoPanel;
	public GameObject vPanelMessage1;
	public GameObject vPanelMessage2;
	public Button videoButton;
	public int currScore;
	public int currCoin;
	public int reqScore;
	public Text reqCoinText;


	public Text LevText;

	/// <summary>
	/// Buttons created in OnEnable and reused for every page; OnDisable empties the list so the
	/// next enable builds a fresh set.
	/// </summary>
	public  List<GameObject> levels;

	public int arenaTwoReqCoin;
	public int arenaThreeReqCoin;
	public int arenaFourReqCoin;
	public int arenaFiveReqCoin;
	public int arenaSixReqCoin;
	public int arenaSevenReqCoin;

	public GameObject playAdButton;

	/// <summary>
	/// Column indices start at 1, so each row gets minColumn - 1 buttons; for example, minRow 4 and
	/// minColumn 7 give 24 buttons.
	/// </summary>
	public int minColumn;
	public int minRow;
	/// <summary>
	/// These multiply the prefab's lossyScale to space the buttons.
	/// </summary>
	public int xOffset;
	public int yOffset;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// The ad button stays grey and unclickable until a requestAd success callback enables it.
	/// </summary>
	void OnEnable(){

		if(playAdButton){
			playAdButton.GetComponent<Button> ().enabled = false;
			playAdButton.GetComponent<Image> ().color = Color.gray;
		}


		// Requirements are reread on every enable because the reward listener lowers and saves
		// them.
		arenaTwoReqCoin = PlayerPrefs.GetInt ("pArenaTwoReqCoin");
		arenaThreeReqCoin = PlayerPrefs.GetInt ("pArenaThreeReqCoin");
		arenaFourReqCoin = PlayerPrefs.GetInt ("pArenaFourReqCoin");
		arenaFiveReqCoin = PlayerPrefs.GetInt ("pArenaFiveReqCoin");
		arenaSixReqCoin = PlayerPrefs.GetInt ("pArenaSixReqCoin");
		arenaSevenReqCoin = PlayerPrefs.GetInt ("pArenaSevenReqCoin");

		// Requires PanelType to be between 1 and the length of both lists; nextPanrl later derives
		// the page count from this value.
		levelCount [PanelType - 1] = managers.GetComponent<escManager> ().levelCount[PanelType - 1];
		PlayerPrefs.SetInt ("pScene", 0);

		currCoin = PlayerPrefs.GetInt ("pcurrentCoin");
		currScore = PlayerPrefs.GetInt ("pscore");
		coinText.GetComponent<Text> ().text = currCoin.ToString ();
		scoreText.GetComponent<Text> ().text = currScore.ToString ();

		// Arena 1 has no requirement. For arenas 2 to 7, the required value is shown, and reqPanel
		// is hidden once the score reaches it or once the arena's last unlocked level is at least
		// 1. This code only ever hides the panel, and any other arenaType leaves it untouched.
		switch (arenaType){
			case 1:
				break;
			case 2:
				reqCoinText.text = arenaTwoReqCoin.ToString ();
				if (currScore >= arenaTwoReqCoin) {
					reqPanel.SetActive (false);
				}
				if (PlayerPrefs.GetInt (("plastLevelOnlockedA2")) >= 1) {
					reqPanel.SetActive (false);
				}
				break;
			case 3:
				reqCoinText.text = arenaThreeReqCoin.ToString ();
				if (currScore >= arenaThreeReqCoin) {
					reqPanel.SetActive (false);
				}
				if (PlayerPrefs.GetInt (("plastLevelOnlockedA3")) >= 1) {
					reqPanel.SetActive (false);
				}
				break;
			case 4:
				reqCoinText.text = arenaFourReqCoin.ToString ();
				if (currScore >= arenaFourReqCoin) {
					reqPanel.SetActive (false);
				}
				if (PlayerPrefs.GetInt (("plastLevelOnlockedA4")) >= 1) {
					reqPanel.SetActive (false);
				}
				break;
			case 5:
				reqCoinText.text = arenaFiveReqCoin.ToString ();
				if (currScore >= arenaFiveReqCoin) {
					reqPanel.SetActive (false);
				}
				if (PlayerPrefs.GetInt (("plastLevelOnlockedA5")) >= 1) {
					reqPanel.SetActive (false);
				}
				break;

			case 6:
				reqCoinText.text = arenaSixReqCoin.ToString ();
				if (currScore >= arenaSixReqCoin) {
					reqPanel.SetActive (false);
				}
				if (PlayerPrefs.GetInt (("plastLevelOnlockedA6")) >= 1) {
					reqPanel.SetActive (false);
				}
				break;
			case 7:
				reqCoinText.text = arenaSevenReqCoin.ToString ();
				if (currScore >= arenaSevenReqCoin) {
					reqPanel.SetActive (false);
				}
				if (PlayerPrefs.GetInt (("plastLevelOnlockedA7")) >= 1) {
					reqPanel.SetActive (false);
				}
				break;
		}

		// Resetting to 0 makes the build block run on every enable; it leaves pageNumber at 1
		// until setPanel replaces it.
		pageNumber = 0;


		if (pageNumber == 0) {
			int nameFirst = 0;
			for (int i = 0; i < minRow; i++) {
				for (int j = 1; j < minColumn; j++) {
					// Every button is a copy of levPref and starts disabled and grey. For example,
					// with j = 2, a lossyScale.x of 1 and an xOffset of 100, the button lands 200
					// units right of the prefab; row i = 1 with a yOffset of 100 puts it 100 units
					// lower, and z is pulled 1 toward the camera.
					GameObject button = Instantiate (levPref);
					levels.Add (button);
					float levPrefX = levPref.transform.position.x;
					float levPrefY = levPref.transform.position.y;
					float levPrefWidth = levPref.transform.lossyScale.x;
					float levPrefHeight = levPref.transform.lossyScale.y;

					button.SetActive (true);
					button.GetComponent<Button> ().enabled = false;
					button.GetComponent<Image> ().color = Color.gray;
					button.transform.localPosition = levPref.transform.position + new Vector3 (j * levPrefWidth * xOffset, i * -levPrefHeight * yOffset, -1f);
					// Because the position was set before parenting, passing true keeps that
					// computed world position.
					button.transform.SetParent (parentPanel, true);
					// Numbers run 1..N in row order; LevelSet compares levNum with the saved
					// unlock level.
					nameFirst++;
					button.name = "level_" + nameFirst;
					button.GetComponent<LevelSet> ().levNum = nameFirst;
					button.GetComponent<LevelSet> ().arenaType = PanelType;
					button.GetComponent<LevelSet> ().setOffset ();

				}
			}
			pageNumber = 1;
		} 
		// Renumbers the buttons to the page of the saved progress and sets pageNumber from it;
		// videoIntial then registers the reward listener.
		this.setPanel ();
		videoIntial ();

	}

	/// <summary>
	/// Escape hides this panel and shows the managers object.
	/// </summary>
	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape)) {
			gameObject.SetActive (false);
			managers.SetActive (true);
		}
	}
	void OnDisable(){

		if(playAdButton){
			playAdButton.GetComponent<Button> ().enabled = false;
			playAdButton.GetComponent<Image> ().color = Color.gray;
		}
		// Only the references are dropped here; the buttons destroy themselves in
		// LevelSet.OnDisable.
		levels.Clear ();

	}

	/// <summary>
	/// The page count is levelCount / 25 + 1, so 60 levels give 3 pages. When a further page
	/// exists, button i of page p is renumbered to (p - 1) * 24 + i + 1, so page 2 starts at 25.
	/// Every button is greyed and disabled here, and LevelSet.Update re-enables the unlocked ones
	/// on the next frame.
	/// </summary>
	public void nextPanrl(){
		switch (arenaType) {
		case 1:
			maxPanel = (levelCount [0] / 25) + 1;
			break;
		case 2:
			maxPanel = (levelCount [1] / 25) + 1;
			break;
		case 3:
			maxPanel = (levelCount [2] / 25) + 1;
			break;
		case 4:
			maxPanel = (levelCount [3] / 25) + 1;
			break;
		case 5:
			maxPanel = (levelCount [4] / 25) + 1;
			break;
		case 6:
			maxPanel = (levelCount [5] / 25) + 1;
			break;
		case 7:
			maxPanel = (levelCount [6] / 25) + 1;
			break;
		}
		if (pageNumber < maxPanel) {
			pageNumber++;
			for (int i = 0; i < levels.Count; i++) {
				int nameFirst = ((pageNumber - 1) * 24) + i + 1;
				levels [i].GetComponent<LevelSet> ().levNum = nameFirst;
				levels [i].name = "level_" + nameFirst;
				levels [i].GetComponent<Button> ().enabled = false;
				levels [i].GetComponent<Image> ().color = Color.gray;
			}
		}
	}

	/// <summary>
	/// Never goes below page 1; renumbers with the same formula as nextPanrl.
	/// </summary>
	public void prePanrl(){
		if (pageNumber > 1) {
			pageNumber--;
			for (int i = 0; i < levels.Count; i++) {
				int nameFirst = ((pageNumber - 1) * 24) + i + 1;
				levels [i].GetComponent<LevelSet> ().levNum = nameFirst;
				levels [i].name = "level_" + nameFirst;
				levels [i].GetComponent<Button> ().enabled = false;
				levels [i].GetComponent<Image> ().color = Color.gray;
			}
		}
	}

	/// <summary>
	/// The page holding the last unlocked level is (int)(last / 24.1) + 1: saved values of 0 or 24
	/// give page 1, and 25 gives page 2. Any other arenaType leaves currentPage unchanged.
	/// </summary>
	public void setPanel(){

			switch (arenaType) {
			case 1:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA1")) / 24.1f) + 1;
				break;
			case 2:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA2")) / 24.1f) + 1;
				break;
			case 3:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA3")) / 24.1f) + 1;
				break;
			case 4:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA4")) / 24.1f) + 1;
				break;
			case 5:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA5")) / 24.1f) + 1;
				break;
			case 6:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA6")) / 24.1f) + 1;
				break;
			case 7:
			currentPage = (int)((PlayerPrefs.GetInt ("plastLevelOnlockedA7")) / 24.1f) + 1;
				break;
			}
				for (int i = 0; i < levels.Count; i++) {
				int nameFirst = ((currentPage - 1) * 24) + i + 1;
					levels [i].GetComponent<LevelSet> ().levNum = nameFirst;
					levels [i].name = "level_" + nameFirst;
					levels [i].GetComponent<Button> ().enabled = false;
					levels [i].GetComponent<Image> ().color = Color.gray;
				}

		// Keeps pageNumber in step, so that nextPanrl and prePanrl and the buttons' LevelSet read
		// the shown page.
		pageNumber = currentPage;

	}

	public void timing(){
	}
		
	/// <summary>
	/// Loads the LevelManager scene.
	/// </summary>
	public void upLevel(){
		SceneManager.LoadScene ("LevelManager");
	}


//  video part ************************************************************
	public static TapsellAd ad;



	/// <summary>
	/// Runs on every enable, so the reward listener is registered again each time the panel opens.
	/// </summary>
	public void videoIntial(){
		Tapsell.initialize ("YOUR_TAPSELL_APP_KEY");
		Debug.Log("Tapsell Version: " + Tapsell.getVersion());
		Tapsell.setDebugMode(false);

		//permission
		Tapsell.setPermissionHandlerConfig (1);
		// On a completed ad, the current arena's saved requirement drops by 50 and is written
		// back. If the score now meets it, reqPanel is hidden and the first button runs
		// levelDisplay to perform the one-time arena unlock. For example, a requirement of 200
		// with a score of 160 becomes 150 and opens. In arena 1 nothing is lowered, but the
		// messages still switch.
		Tapsell.setRewardListener(result => {
			if (result.completed) {
				switch (arenaType) {
				case 2:
					arenaTwoReqCoin = PlayerPrefs.GetInt ("pArenaTwoReqCoin");
					arenaTwoReqCoin -= 50;
					PlayerPrefs.SetInt ("pArenaTwoReqCoin", arenaTwoReqCoin);
					reqCoinText.text = arenaTwoReqCoin.ToString ();
					if (currScore >= arenaTwoReqCoin) {
						reqPanel.SetActive (false);
						// Requires at least one button in levels.
						levels[0].SendMessage("levelDisplay");
					}
					break;
				case 3:
					arenaThreeReqCoin = PlayerPrefs.GetInt ("pArenaThreeReqCoin");
					arenaThreeReqCoin -= 50;
					PlayerPrefs.SetInt ("pArenaThreeReqCoin", arenaThreeReqCoin);
					reqCoinText.text = arenaThreeReqCoin.ToString ();
					if (currScore >= arenaThreeReqCoin) {
						reqPanel.SetActive (false);
						levels[0].SendMessage("levelDisplay");
						}

					break;
				case 4:
					arenaFourReqCoin = PlayerPrefs.GetInt ("pArenaFourReqCoin");
					arenaFourReqCoin -= 50;
					PlayerPrefs.SetInt ("pArenaFourReqCoin", arenaFourReqCoin);
					reqCoinText.text = arenaFourReqCoin.ToString ();
					if (currScore >= arenaFourReqCoin) {
						reqPanel.SetActive (false);
						levels[0].SendMessage("levelDisplay");
						}

					break;
				case 5:
					arenaFiveReqCoin = PlayerPrefs.GetInt ("pArenaFiveReqCoin");
					arenaFiveReqCoin -= 50;
					PlayerPrefs.SetInt ("pArenaFiveReqCoin", arenaFiveReqCoin);
					reqCoinText.text = arenaFiveReqCoin.ToString ();
					if (currScore >= arenaFiveReqCoin) {
						reqPanel.SetActive (false);
						levels[0].SendMessage("levelDisplay");
					}
					break;
				case 6:
					arenaSixReqCoin = PlayerPrefs.GetInt ("pArenaSixReqCoin");
					arenaSixReqCoin -= 50;
					PlayerPrefs.SetInt ("pArenaSixReqCoin", arenaSixReqCoin);
					reqCoinText.text = arenaSixReqCoin.ToString ();
					if (currScore >= arenaSixReqCoin) {
						reqPanel.SetActive (false);
						levels[0].SendMessage("levelDisplay");
						}
					break;
				case 7:
					arenaSevenReqCoin = PlayerPrefs.GetInt ("pArenaSevenReqCoin");
					arenaSevenReqCoin -= 50;
					PlayerPrefs.SetInt ("pArenaSevenReqCoin", arenaSevenReqCoin);
					reqCoinText.text = arenaSevenReqCoin.ToString ();
					if (currScore >= arenaSevenReqCoin) {
						reqPanel.SetActive (false);
						levels[0].SendMessage("levelDisplay");
						}
					break;
				}
				// Swaps to the after-reward message and hides the ad button; setStart restores
				// both.
				vPanelMessage1.SetActive (false);
				vPanelMessage2.SetActive (true);
				playAdButton.SetActive (false);
			}

		});
			
	}
	/// <summary>
	/// Requests a cached ad; on success the ad button becomes clickable.
	/// </summary>
	public void reqVideo(){

		requestAd ("YOUR_TAPSELL_ZONE_ID", true);
	}
	/// <summary>
	/// Shows the ad stored in the static ad field, so it must follow a successful requestAd.
	/// </summary>
	public void videoPlay(){
		TapsellShowOptions options = new TapsellShowOptions ();
		options.backDisabled = false;
		options.immersiveMode = false;
		options.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
		options.showDialog = true;
		Tapsell.showAd (ad, options);
	}
	/// <summary>
	/// Of the five callbacks, only the success one stores the ad and enables the button; no ad,
	/// error, no network and expiring only log.
	/// </summary>
	void requestAd(string zone, bool cached )
	{
		Tapsell.requestAd (zone, cached,
			result => {
				Debug.Log("Action: onAdAvailable");
				ad = result;
				playAdButton.GetComponent<Button> ().enabled = true;
				playAdButton.GetComponent<Image> ().color = Color.white;


			}, 
			zoneId => {
				Debug.Log("No Ad Available");

			}, 
			error => {
				Debug.Log(error.error);
			},
			// when there is no internet available
			zoneId => {
				Debug.Log("No Network");
			}, result => {
				Debug.Log("Expiring");
			}
		);
	}
	/// <summary>
	/// Resets the video panel to its before-watching state, with the first message and the ad
	/// button visible.
	/// </summary>
	public void setStart(){
		vPanelMessage1.SetActive (true);
		vPanelMessage2.SetActive (false);
		playAdButton.SetActive (true);
	}
	public void actVideoButton(){
	}
	IEnumerator wait(){
		yield return new WaitForSeconds (3);
	}
}
