/*
 * Controls one level button in the grid. It decides from saved progress whether the button is
 * shown and playable, performs an arena's one-time unlock, and starts the gameplay scene. Start
 * and levelDisplay run the same check for arenas 2 to 7: when the score reaches the saved
 * requirement and the arena's activation flag is still 0, they save last unlocked level 1, a gift
 * flag and the activation flag, so it happens once. Update re-evaluates visibility every frame,
 * which undoes LevCreat's greying after a page change for unlocked levels. LevCreat sets levNum
 * and arenaType before Start runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSet : MonoBehaviour {

	/// <summary>
	/// The highest unlocked level of this arena; any levNum at or below it is playable.
	/// </summary>
	public  int lastLevelOnlocked;
	public  int currentLevel;
	public GameObject levelText;
	public  string thisName;
	public int levNum;
	public int arenaType;
	public  int score;
	public Animator LevButtunAnim;
	/// <summary>
	/// timer grows each frame, and when it passes counter, setOffset starts the animation and
	/// resets timer.
	/// </summary>
	public float timer;
	public float counter;
	public int offerTime;
	/// <summary>
	/// The arena's level total; button numbers above it are hidden.
	/// </summary>
	public int levelEnd;
	/// <summary>
	/// Both references come from the prefab, since copies keep them.
	/// </summary>
	public GameObject managers;
	public GameObject levcreatObject;
	public int arenaTwoReqCoin;
	public int arenaThreeReqCoin;
	public int arenaFourReqCoin;
	public int arenaFiveReqCoin;
	public int arenaSixReqCoin;
	public int arenaSevenReqCoin;
	public int arenaTwoActiv;
	public int arenaThreeActiv;
	public int arenaFourActiv;
	public int arenaFiveActiv;
	public int arenaSixActiv;
	public int arenaSevenActiv;

	public int pagenumber;

	// Use this for initialization
	void Start () {
		arenaTwoReqCoin = PlayerPrefs.GetInt ("pArenaTwoReqCoin");
		arenaThreeReqCoin = PlayerPrefs.GetInt ("pArenaThreeReqCoin");
		arenaFourReqCoin = PlayerPrefs.GetInt ("pArenaFourReqCoin");
		arenaFiveReqCoin = PlayerPrefs.GetInt ("pArenaFiveReqCoin");
		arenaSixReqCoin = PlayerPrefs.GetInt ("pArenaSixReqCoin");
		arenaSevenReqCoin = PlayerPrefs.GetInt ("pArenaSevenReqCoin");

		// Requires arenaType to be between 1 and the length of escManager's levelCount.
		levelEnd = managers.GetComponent<escManager> ().levelCount [arenaType - 1];
		timer = 0;

		// Sets speed back to 0 after LevCreat's earlier setOffset call, so the animation waits for
		// the first timer expiry.
		LevButtunAnim.SetFloat ("speed", 0);

		arenaTwoActiv = PlayerPrefs.GetInt ("pArenaTwoActiv");
		arenaThreeActiv = PlayerPrefs.GetInt ("pArenaThreeActiv");
		arenaFourActiv = PlayerPrefs.GetInt ("pArenaFourActiv");
		arenaFiveActiv = PlayerPrefs.GetInt ("pArenaFiveActiv");
		arenaSixActiv = PlayerPrefs.GetInt ("pArenaSixActiv");
		arenaSevenActiv = PlayerPrefs.GetInt ("pArenaSevenActiv");

		score = PlayerPrefs.GetInt ("pscore");
		levelText.GetComponent<Text> ().text = levNum.ToString ();
		switch (arenaType) {
		case 1:
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA1");
			break;
		case 2:
			if (score >= arenaTwoReqCoin && arenaTwoActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA2", 1);
				PlayerPrefs.SetInt ("pgiftLevelA2", 1);
				PlayerPrefs.SetInt ("pArenaTwoActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA2");
			break;
		case 3:
			if (score >= arenaThreeReqCoin && arenaThreeActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA3", 1);
				PlayerPrefs.SetInt ("pgiftLevelA3", 1);
				PlayerPrefs.SetInt ("pArenaThreeActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA3");
			break;
		case 4:
			if (score >= arenaFourReqCoin && arenaFourActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA4", 1);
				PlayerPrefs.SetInt ("pgiftLevelA4", 1);
				PlayerPrefs.SetInt ("pArenaFourActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA4");
			break;
		case 5:
			if (score >= arenaFiveReqCoin && arenaFiveActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA5", 1);
				PlayerPrefs.SetInt ("pgiftLevelA5", 1);
				PlayerPrefs.SetInt ("pArenaFiveActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA5");
			break;
		case 6:
			if (score >= arenaSixReqCoin && arenaSixActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA6", 1);
				PlayerPrefs.SetInt ("pgiftLevelA6", 1);
				PlayerPrefs.SetInt ("pArenaSixActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA6");
			break;
		case 7:
			if (score >= arenaSevenReqCoin && arenaSevenActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA7", 1);
				PlayerPrefs.SetInt ("pgiftLevelA7", 1);
				PlayerPrefs.SetInt ("pArenaSevenActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA7");
			break;	
		}


		// Only enables; locked buttons keep the disabled grey state that LevCreat gave them.
		if (levNum <= lastLevelOnlocked) {
			GetComponent<Button> ().enabled = true;
			GetComponent<Image> ().color = Color.white;
		} 
		pagenumber = levcreatObject.GetComponent<LevCreat> ().pageNumber - 1;
		// Staggers the animation start by position: on page 1, levNum 9 gives 9 / 9 = 1 second,
		// and each next button starts 1/9 second later.
		counter = (levNum - (pagenumber * 25)) / 9f;
	}

	// Update is called once per frame
	void Update () {
		// Unlike Start, this stores pageNumber without subtracting 1.
		pagenumber = levcreatObject.GetComponent<LevCreat> ().pageNumber;
		levelText.GetComponent<Text> ().text = levNum.ToString ();
		// Visibility is rechecked every frame because LevCreat renumbers buttons in place.
		if (levNum <= levelEnd) {
			GetComponent<Image> ().enabled = true;
			levelText.GetComponent<Text> ().enabled = true;
			if (levNum <= lastLevelOnlocked) {
				GetComponent<Button> ().enabled = true;
				GetComponent<Image> ().color = Color.white;
			} else {
				// Locked but visible levels get grey text.
				levelText.GetComponent<Text> ().color = Color.gray;
			}
		} else {
			GetComponent<Image> ().enabled = false;
			levelText.GetComponent<Text> ().enabled = false;
		}

		// After the first expiry, setOffset fires again every counter seconds.
		timer += Time.deltaTime;
		if (timer > counter) {
			timer = 0;
			setOffset ();
		}
	}


	/// <summary>
	/// Each button removes itself when disabled, so the grid never keeps stale copies.
	/// </summary>
	void OnDisable(){
		Object.Destroy (gameObject);
	}

	/// <summary>
	/// Saves the chosen level number and arena, then loads the level_01 scene; reading
	/// pCurrentLevel first has no effect on what is saved.
	/// </summary>
	public void goToLevel(){
			PlayerPrefs.SetInt (" pGameType", 0);
			currentLevel = PlayerPrefs.GetInt ("pCurrentLevel");
			currentLevel = levNum;
			PlayerPrefs.SetInt ("pCurrentLevel", currentLevel);
			PlayerPrefs.SetInt ("pArenaNum", arenaType);
			SceneManager.LoadScene ("level_01");
			
	}

	/// <summary>
	/// Sets the animation speed to 1 and restarts the timer.
	/// </summary>
	public void setOffset(){
		LevButtunAnim.SetFloat ("speed", 1);
		timer = 0;
	}
	IEnumerator wait(){
		yield return new WaitForSeconds (3);
	}
	/// <summary>
	/// The same unlock check as Start, without levelEnd or the animation setup. LevCreat calls it
	/// through SendMessage after a reward lowers the requirement.
	/// </summary>
	public void levelDisplay(){
		arenaTwoReqCoin = PlayerPrefs.GetInt ("pArenaTwoReqCoin");
		arenaThreeReqCoin = PlayerPrefs.GetInt ("pArenaThreeReqCoin");
		arenaFourReqCoin = PlayerPrefs.GetInt ("pArenaFourReqCoin");
		arenaFiveReqCoin = PlayerPrefs.GetInt ("pArenaFiveReqCoin");
		arenaSixReqCoin = PlayerPrefs.GetInt ("pArenaSixReqCoin");
		arenaSevenReqCoin = PlayerPrefs.GetInt ("pArenaSevenReqCoin");

		arenaTwoActiv = PlayerPrefs.GetInt ("pArenaTwoActiv");
		arenaThreeActiv = PlayerPrefs.GetInt ("pArenaThreeActiv");
		arenaFourActiv = PlayerPrefs.GetInt ("pArenaFourActiv");
		arenaFiveActiv = PlayerPrefs.GetInt ("pArenaFiveActiv");
		arenaSixActiv = PlayerPrefs.GetInt ("pArenaSixActiv");
		arenaSevenActiv = PlayerPrefs.GetInt ("pArenaSevenActiv");

		score = PlayerPrefs.GetInt ("pscore");
		levelText.GetComponent<Text> ().text = levNum.ToString ();
		switch (arenaType) {
		case 1:
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA1");
			break;
		case 2:
			if (score >= arenaTwoReqCoin && arenaTwoActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA2", 1);
				PlayerPrefs.SetInt ("pgiftLevelA2", 1);
				PlayerPrefs.SetInt ("pArenaTwoActiv", 1);
				print (" arenaTwo Worked");
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA2");
				break;
		case 3:
			if (score >= arenaThreeReqCoin && arenaThreeActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA3", 1);
				PlayerPrefs.SetInt ("pgiftLevelA3", 1);
				PlayerPrefs.SetInt ("pArenaThreeActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA3");
			break;
		case 4:
			if (score >= arenaFourReqCoin && arenaFourActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA4", 1);
				PlayerPrefs.SetInt ("pgiftLevelA4", 1);
				PlayerPrefs.SetInt ("pArenaFourActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA4");
			break;
		case 5:
			if (score >= arenaFiveReqCoin && arenaFiveActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA5", 1);
				PlayerPrefs.SetInt ("pgiftLevelA5", 1);
				PlayerPrefs.SetInt ("pArenaFiveActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA5");
			break;
		case 6:
			if (score >= arenaSixReqCoin && arenaSixActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA6", 1);
				PlayerPrefs.SetInt ("pgiftLevelA6", 1);
				PlayerPrefs.SetInt ("pArenaSixActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA6");
			break;
		case 7:
			if (score >= arenaSevenReqCoin && arenaSevenActiv == 0) {
				PlayerPrefs.SetInt ("plastLevelOnlockedA7", 1);
				PlayerPrefs.SetInt ("pgiftLevelA7", 1);
				PlayerPrefs.SetInt ("pArenaSevenActiv", 1);
			}
			lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA7");
			break;	
		}
		// As in Start, this only enables the button and never disables it.
		if (levNum <= lastLevelOnlocked) {
			GetComponent<Button> ().enabled = true;
			GetComponent<Image> ().color = Color.white;
		} 
	}
}
