/*
 * Runs one level of a grid word game: reads the level's words from per-arena text assets, builds a
 * square grid of letter tiles, lays all the words end to end along a random chain of adjacent
 * cells, fills the other cells with random letters, and lays out answer slots row by row. Dragging
 * over tiles fills javabSelect; on release the spelled string goes through creatJavabCurrent,
 * chekTrueJavab and, if no word matched, hideJavab against bonus word lists. Coins, score, unlocks
 * and help counters are shared with other scenes through PlayerPrefs and re-read every frame.
 * gameType picks normal (0), challenge (1) or timed league (2) rules for setup, rewards and the
 * next level, and paid helps spend coins through coinRemove.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using ArabicSupport;
using Newtonsoft.Json;
using System.Security.Policy;
using Backtory.Core.Public;
using System.Linq;
using TapsellSDK;


/// <summary>
/// Most object and list fields are assigned in the Inspector. The rest are filled in Start, whose
/// call order matters: word tables, then grid tiles, then neighbour flags, then answer slots, then
/// letter placement.
/// </summary>
public class gameManager : MonoBehaviour {

	/// <summary>
	/// jcount is the number of character slots per answer row, counting one separator per word;
	/// icount is the number of answer rows. Both are derived in Start from the word lengths.
	/// </summary>
	public int icount, jcount;
	public float iOffset, jOffset;
	public int level;
	public int levelType;
	public int arenaNum;
	public int gameType;
	public int leagueLevel;
	public int tabSize;
	public int StartCell;
	/// <summary>
	/// Grid indices of the chained cells, in the order the letters of all words are written into
	/// them by setHoroof.
	/// </summary>
	public List<int> jACell;
	/// <summary>
	/// Index 0 anchors the letter grid in harfCreator and index 2 anchors the answer slots in
	/// JavabCreator.
	/// </summary>
	public List<Vector3> pivotPos;
	public float minDist;
	public Vector2 t;
	public float horoofDist;
	public GameObject harfPrefab,javabPrefab;
	public GameObject helpPanel,dailyHelpPanel;
	public GameObject pausePanel,giftText02,giftText01;
	public GameObject scoreText;
	public GameObject coinText;
	public GameObject levelText;
	public GameObject refreshText;
	public GameObject PTureJavab;
	public GameObject loadImage;
	public GameObject bNextLevel;
	public GameObject soundOff,soundOn;
	public Vector2 firstPressPos;
	public Vector2 secondPressPos;
	public Vector2 currentSwipe;
	/// <summary>
	/// Every grid tile in row-major order; a tile's position in this list equals its javabNum and
	/// is the cell index used by jACell and neighbour lists.
	/// </summary>
	public List<GameObject> javabLockList;
	/// <summary>
	/// rahnamaJavab holds one hidden tile per answer letter, index-aligned with javabFull.
	/// rahnamaJavabQalat holds the grid tiles that received random filler letters.
	/// </summary>
	public List<GameObject> rahnamaJavab,rahnamaJavabQalat;
	/// <summary>
	/// Tiles picked during the current drag, in touch order; their harf values joined in this order
	/// form the submitted word.
	/// </summary>
	public List<GameObject> javabSelect;
	public int touchCount;
	public string javabCurrent;
	public string javabForView;
	public string javabForHideCheker;
	public string javabA;
	public string javabB;
	public string javabC;
	public string javabD;
	public string javabE;
	/// <summary>
	/// One entry per word in javabha: "," until found, then the found word. A length under 2 is the
	/// test for "not found yet".
	/// </summary>
	public List<string> DJavabha;
	public int dJavabCount;
	public int mistCount;
	public int javabhaLength;
	/// <summary>
	/// Words of the current level in file order. Their lengths give each word's offset into
	/// javabFull and rahnamaJavab.
	/// </summary>
	public List<string> javabha;
	public int minJavab;
	public int maxJvab;
	public int lengthF;
	public List<GameObject> javabFull,javabFullStat;
	public List<Vector3> javabPos;
	float step;
	public int score;
	public int currentCoin;

	public int giftLevel;
	public int lastLevelOnlocked;
	public int currentLevel;
	public int nextLevel;
	public int particlesCount;

	public int scorePlus;
	public int coinPlus;

	public GameObject javabView,errorView,jBack;

	public string currentJavab;

	public List<TextAsset> allWordsText;
	public List<int> allLevelCount;


	public List<TextAsset> hideWordsText;
	public string[] hideWords;
	public string hideWordsAllStat;
	public List<int> hideWordNumber;
	public List<int> hideWordStat;

	public GameObject bookIcon;
	public GameObject trailInstancer;


	public string[] levelWords;
	/// <summary>
	/// Every word of the current arena in file order. levelJavabCount[k] is the number of words on
	/// line k, so the two together locate a level's words.
	/// </summary>
	public List<string> allWords;
	public List<int> levelJavabCount;
	public int levCount;
	public List<int> jEmty;


	public string[] curWordText,allCurWordText;
	public string path;
	public List<string> cuj;
	public string cuJavab;
	public int fullLength;
	/// <summary>
	/// 0 while input is accepted and the league timer runs; disableSwipe and enableSwipe switch it,
	/// and winner sets it to 1.
	/// </summary>
	public int victoryState;
	/// <summary>
	/// randNumlist holds distinct random indices chosen by rahnamaSumDorost. It is never cleared,
	/// so its entries persist across calls within a scene.
	/// </summary>
	public List<int> randNumlist,qalatRandNumlist,qalatRandNumlistStart;


	//for challange
	public string levelNumStr;
	public string[] levelCount;
	public List<int> levNumChalange;



	//help Button list
	public GameObject oneDorostButton;
	public GameObject oneDorostButtonImage1;
	public GameObject oneDorostButtonImage2;


	public GameObject sumDorostButton;
	public GameObject sumDorostButtonImage1;
	public GameObject sumDorostButtonImage2;

	public GameObject qalatButton;
	public GameObject qalatButtonImage1;
	public GameObject qalatButtonImage2;


	public GameObject freeHelpButton;
	public GameObject refreshButton;
	public GameObject changLevelButton;

	/// <summary>
	/// Per-word status aligned with javabha: 0 not found, 1 found. The timer, skip and hint code
	/// count or search these values.
	/// </summary>
	public List<int> javabState;


	//help prefabs
	public GameObject qalatPrefab,dorostPrefab;
	public GameObject qalatSource,oneDorostSource,SumDorostSource,helpSource;

	public int freeHelpCount;
	public int refreshHelpCount;
	public GameObject freeHelpText;
	public GameObject backgroundSprit;
	public GameObject winMessagePanel;
	public GameObject winMessageText;
	public int totalLevelOnlocked;
	public GameObject particlesObj;

	public GameObject videoHelpButton,pVideoHelpButton;
	public GameObject videoHelpPanel;
	public GameObject videoPlayButton;
	public GameObject videoHelpMessage;

	/// <summary>
	/// Static, so the last ad returned by requestAd or requestFullAd stays available to videoPlay
	/// and fullBannerShow.
	/// </summary>
	public static TapsellAd adt = null;
	public static TapsellAd adtFull = null;
	public GameObject gmanager;
	public float vidBDIst;

	public GameObject bSendExWord;
	public int leagueType;
	public string hideWordAdd;


	public GameObject messagerText;

	public List<int> scoreAchive;
	public List<int> seasonAchive;
	public List<int> levelAchive;
	public List<int> chalengWinAchive;


	public int scoreAchiveLast;
	public int seasonAchiveLast;
	public int levelAchiveLast;
	public int chalengWinAchiveLast;
	public int activeAchiveCount;

	public GameObject typoPrefab,typoPrefabChalleng;
	public List<Sprite> typoSprit;


	public float curTime;
	public int maxLTime;
	public GameObject timerPanel;
	public GameObject timerText;
	public GameObject timeSlider;
	public GameObject timePausePanel;
	public GameObject TimeScoreText;
	public GameObject rewPop;
	public int resetTimer;
	public GameObject resetTimeIcon;
	public GameObject shopPanel;

	/// <summary>
	/// Shapes of the body and the reply exchanged with the addExtraWord cloud code call in
	/// sendExtraWord.
	/// </summary>
	public class AddWordRespone
	{
		public string message { get; set; }
	}
	public class AddWordRequest
	{
		public AddWordRequest(string word)
		{
			Word = word;
		}
		public string Word { get; set; }
	}


	/// <summary>
	/// Submits the last word checked by hideJavab to the Backtory cloud code function addExtraWord
	/// in the background. Only a successful reply clears pHideWordAdd; a failed call changes
	/// nothing.
	/// </summary>
	public void sendExtraWord(){

		var word = javabForHideCheker;
		var request = new AddWordRequest(word);

		BacktoryCloudcode.RunInBackground<AddWordRespone>("addExtraWord", request, (backtoryResponse) =>
		{
			if (backtoryResponse.Successful)
			{
				var response = backtoryResponse.Body;
				Debug.Log (response.message);
				hideWordAdd = string.Empty;
				PlayerPrefs.SetString ("pHideWordAdd", hideWordAdd);

			}
		});

	}



	public void disableSendExWordButton(){

		bSendExWord.GetComponent<Button> ().enabled = false;
		bSendExWord.GetComponent<Image> ().color = Color.gray;

	}

	/// <summary>
	/// Each achievement ladder stores in PlayerPrefs the index of its next threshold. A call
	/// advances each ladder by at most one step, even if several thresholds were passed. The lists
	/// must hold an entry at the saved index.
	/// </summary>
	public void achiveNotifCheker(){

		scoreAchiveLast = PlayerPrefs.GetInt ("pScoreAchiveLast");
		seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");
		levelAchiveLast = PlayerPrefs.GetInt ("pLevelAchiveLast");
		chalengWinAchiveLast = PlayerPrefs.GetInt ("pChalengWinAchiveLast");


		//Score Achive :
		if (score >= scoreAchive [scoreAchiveLast]) {

			activeAchiveCount++;
			scoreAchiveLast++;
			PlayerPrefs.SetInt ("pScoreAchiveLast", scoreAchiveLast);

		}

		//End Challeng :
		int challEnd = PlayerPrefs.GetInt ("pChalengEndCount");

		if (challEnd >= chalengWinAchive [chalengWinAchiveLast]) {

			activeAchiveCount++;
			chalengWinAchiveLast++;
			PlayerPrefs.SetInt ("pChalengWinAchiveLast", chalengWinAchiveLast);

		}

		//show Notif :
		if (activeAchiveCount > 0) {
			
			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text =  activeAchiveCount.ToString() +"   دستاورد جدید باز شد!";

		}


	}



	void Start () {

		// Must run first: it sums unlocked levels into totalLevelOnlocked, which winMessageCHeker
		// later compares against.
		totalProces ();

		resetTimer = 1;

		activeAchiveCount = 0;

		videoIntial ();


		getHideList ();

		gameType = PlayerPrefs.GetInt (" pGameType");
		arenaNum = PlayerPrefs.GetInt ("pArenaNum");
		score = PlayerPrefs.GetInt ("pscore");
		PlayerPrefs.SetInt ("pScene", 1);

		refreshHelpCount = PlayerPrefs.GetInt ("pRefreshHelpCount");
		refreshText.GetComponent<Text> ().text = refreshHelpCount.ToString ();

		// The background moves down by arenaNum / 1.1 units; arena 3 moves it about 2.73 units.
		backgroundSprit.transform.localPosition -= new Vector3 (0,arenaNum/1.1f,0);

		// Each line of an arena's text asset is one level and its words are separated by '-'.
		// allLevelCount stores each arena's line count so random level picks stay in range.
		curWordText = allWordsText [arenaNum - 1].text.Split ('\n');
		for (int i = 0; i < allWordsText.Count; i++) {
			allCurWordText = allWordsText[i].text.Split ('\n');
			allLevelCount [i] = allCurWordText.Length;
		}

		allWordsCreat ();


		// Normal mode keeps its unlock and reward progress in separate keys per arena, suffixed A1
		// to A7.
		if (gameType == 0) {
			
			switch (arenaNum) {
			case 1:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA1");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA1");
				}
				break;
			case 2:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA2");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA2");
				}
				break;
			case 3:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA3");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA3");
				}			
				break;
			case 4:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA4");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA4");
				}
				break;
			case 5:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA5");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA5");
				}
				break;
			case 6:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA6");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA6");
				}
				break;
			case 7:
				{
					lastLevelOnlocked = PlayerPrefs.GetInt ("plastLevelOnlockedA7");
					giftLevel = PlayerPrefs.GetInt ("pgiftLevelA7");
				}
				break;
			}

		}


		currentLevel = PlayerPrefs.GetInt ("pCurrentLevel");


		if (gameType == 0) {

			nextLevel = currentLevel + 1;
		
		} else if (gameType == 1) {

			levelNumStr = PlayerPrefs.GetString("pLevelNumberChalange");
			levelCount = levelNumStr.Split ('-');
			for (int i = 0; i < 6; i++) {
				int lev = 0;
				int.TryParse (levelCount [i], out lev);
				levNumChalange [i] = lev;
			}

		} else if (gameType == 2) {

			leagueLevel = PlayerPrefs.GetInt ("pLeagueLevel");
			leagueType = PlayerPrefs.GetInt ("pLeagueType");
			timeSlider.SetActive (true);
		}




		if (gameType == 0) {
			// The help panel opens only on a level not yet passed: level 1 in any arena, or levels
			// 1 to 4 in arena 1.
			if (currentLevel == 1 & currentLevel >=lastLevelOnlocked) {
				helpPanel.SetActive (true);
				helpPanel.GetComponent<helpManage> ().currentLevel = currentLevel;
				helpPanel.GetComponent<helpManage> ().arenaNumber = arenaNum;

			}

			if (currentLevel<5 & currentLevel>=lastLevelOnlocked &arenaNum==1) {
				helpPanel.SetActive (true);
				helpPanel.GetComponent<helpManage> ().currentLevel = currentLevel;
				helpPanel.GetComponent<helpManage> ().arenaNumber = arenaNum;

			}
		}




		if (gameType == 1) {

			int dailyHelpCount = PlayerPrefs.GetInt ("pDailyHelpCount");

			if (dailyHelpCount < PlayerPrefs.GetInt ("pLevNumChalange")) {
				
				dailyHelpPanel.SetActive (true);
				dailyHelpPanel.GetComponent<helpManage> ().gameType = gameType;
				dailyHelpPanel.GetComponent<helpManage> ().currentLevel = PlayerPrefs.GetInt ("pLevNumChalange") ;
			}
		}



		// level indexes levelJavabCount[level - 1], so a stored 0 is treated as level 1.
		level = currentLevel;
		if (level == 0)
		{
			level = 1;

		}

		currentCoin = PlayerPrefs.GetInt ("pcurrentCoin");

		levelTypeProcces ();

		// The league time limit is pLeagueTime seconds per word. For example, 4 words at 15 gives
		// 60 seconds.
		maxLTime = levelType * PlayerPrefs.GetInt ("pLeagueTime");

		timeSlider.GetComponent<Slider> ().maxValue = maxLTime;

		LevelWords ();
		cujavabProcces ();

		// The integer Range upper bound is exclusive, so the chain starts anywhere except the last
		// grid cell.
		StartCell = UnityEngine.Random.Range (0, tabSize * tabSize-1);

		// fullLength counts letters plus one separator per word. Lengths 3, 4, 5, 4, 3 give 24.
		for (int i = 0; i < javabha.Count; i++) {
			fullLength += javabha [i].Length + 1;
		}



		// More than four words: the row width fits roughly two of the longest words plus gaps, so
		// longest length 5 gives 12. Otherwise the first word plus the longest plus one gap, so
		// lengths 4 and 5 give 10. A single word of length 6 gives 7.
		if (javabha.Count > 4) {
			if (maxJvab < 7) {
				jcount = maxJvab * 2 + 2;

			} else {
				jcount = maxJvab * 2 + 1;

			}
		} else if (javabha.Count <= 4) {
			if (javabha.Count != 1) {
				jcount = javabha [0].Length + maxJvab+1;
			} else {
				jcount = javabha [0].Length + 1;
			}
		}


		// With four or more words: rows = floor((fullLength + maxJvab) / (jcount + 0.01)) + 1. For
		// 24, 5 and 12 this is floor(29 / 12.01) + 1 = 3. The 0.01 keeps an exact multiple from
		// adding a row, so 24 / 12.01 gives 1 + 1 = 2.
		if (javabha.Count < 4) {
			icount = javabha.Count;	
		} else {
			icount = (int)((fullLength + maxJvab) / (jcount + 0.01f)) + 1;

		}
		iOffset = 1.6f;
		jOffset = 1.7f;


		// Order matters: tiles must exist before neighbour flags are set, and neighbour lists and
		// answer slots must exist before setHoroof chains the letters.
		harfCreator ();
		chekNeighbor ();
		setNeighbor ();
		JavabCreator ();
		setHoroof ();

		touchCount = 0;
		step = Time.deltaTime * UnityEngine.Random.Range (250, 500);
		// Reward grows with level size: fullLength 24 gives 12 + 19 = 31 score, and the same
		// amount of coins.
		scorePlus = 12 + (int)(fullLength / 1.25f);
		coinPlus = scorePlus;


		// The touch radius shrinks with the grid. tabSize 4 gives 0.43 world units, so a press
		// selects only the tile under it.
		minDist = 1.72f / tabSize;



		// Red filler marks need at least levelType filler tiles. A free first letter is shown only
		// for levels with more than two words and 14 or more letters.
		if (tabSize > 2) {
			rahnamaQalatStart ();
		}
		if (javabha.Count > 2 && javabhaLength>=14) {
			rahnamaDorostStart ();
		}

		if (gameType == 1) {

			levelText.GetComponent<Text> ().text = PlayerPrefs.GetInt ("pLevNumChalange").ToString ();
		}

	}

	/// <summary>
	/// Joins the words with a '-' after each: {"AB","CDE"} gives "AB-CDE-". JavabCreator walks this
	/// string in step with its rows, so it must be rebuilt whenever javabha changes.
	/// </summary>
	public void cujavabProcces(){
		cuJavab = string.Empty;

		for (int i = 0; i < javabha.Count; i++) {
			for (int j = 0; j < javabha [i].Length; j++) {
				cuJavab += javabha [i] [j];

			}
			cuJavab += "-";
		}
		Debug.Log ("cujavab = " + cuJavab + cuJavab.Length);
	}

	/// <summary>
	/// Restarts the league clock with pLeagueTime seconds per word still unfound. resetTimer = 2
	/// halves the leagueType 3 reward in winner. In league mode coinRemove takes only the 50 coins,
	/// not score.
	/// </summary>
	public void reSetTime(){

		int nullCount = 0;
		curTime = 0;
		for (int i = 0; i < javabState.Count; i++) {
			
			if (javabState [i] == 0) {

				nullCount++;
			}

		}
		resetTimer = 2;

		maxLTime =  PlayerPrefs.GetInt ("pLeagueTime")* nullCount;

		timeSlider.GetComponent<Slider> ().maxValue = maxLTime;

		timePausePanel.SetActive (false);
		enableSwipe ();
		coinRemove (50,5);


	}

	/// <summary>
	/// Gives league credit for words already found before leaving. It then picks a random arena 1
	/// to 6, since Range's upper bound is exclusive, and a level from 5 to that arena's line count
	/// minus one, and stores both for the next scene.
	/// </summary>
	public void skipLevel(int type){


		int nullJavab = 0;

		for (int i = 0; i < javabState.Count; i++) {

			if (javabState [i] == 1) {

				nullJavab++;
			}

		}

		int arena = UnityEngine.Random.Range (1, 7);

		if (arena == 7) {
			arena = 6;

		}
		nextLevel = UnityEngine.Random.Range (5, allLevelCount [arena - 1]);



		leagueLevel = PlayerPrefs.GetInt ("pLeagueLevel");
		leagueLevel += nullJavab;

		TimeScoreText.GetComponent<Text> ().text = "+"+nullJavab.ToString ();

		PlayerPrefs.SetInt ("pLeagueLevel", leagueLevel);
		PlayerPrefs.SetInt ("pCurrentLevel", nextLevel);
		PlayerPrefs.SetInt ("pArenaNum", arena);
		arenaNum=arena;
		PlayerPrefs.SetInt ("pLeagueArenaNum", arena);
		PlayerPrefs.SetInt ("pNextLevel", nextLevel);
		PlayerPrefs.SetInt ("pLeagueNextLevel", nextLevel);

		scoreText.GetComponent<Text> ().text = leagueLevel.ToString ();
	
		timePausePanel.SetActive (false);

		// type 1 loads the next level directly; any other value returns to the level menu.
		if (type == 1) {
			
			SceneManager.LoadScene ("level_01");

		} else {

			SceneManager.LoadScene ("LevelManager");

		}		
	}



	void Update () {


		// The league countdown runs only while input is enabled, so opening a panel with
		// disableSwipe pauses it.
		if (gameType == 2) {

			if (victoryState == 0) {

				if (curTime <= maxLTime) {

					curTime += Time.deltaTime;
					float time = maxLTime - curTime;
					timerText.GetComponent<Text> ().text = time.ToString ("00.0");
					timeSlider.GetComponent<Slider> ().value = time;

				} else {

					// Pins curTime just past the limit so the display reads zero. disableSwipe
					// below sets victoryState to 1, so this expiry block runs only once.
					curTime = maxLTime+0.001f;

					timerText.GetComponent<Text> ().text = 0.ToString ("00.0");
					timeSlider.GetComponent<Slider> ().value = 0;
					Debug.Log ("Cur =");
					timePausePanel.SetActive (true);
					// Resetting the timer costs 50 coins, so its button is greyed out when the
					// player cannot afford it.
					if (currentCoin < 50) {
						resetTimeIcon.GetComponent<Button> ().enabled = false;
						resetTimeIcon.GetComponent<Image> ().color = Color.gray;
					}
					int nullJavab = 0;
					for (int i = 0; i < javabState.Count; i++) {

						if (javabState [i] == 1) {

							nullJavab++;

						} 

					}

					TimeScoreText.GetComponent<Text> ().text = "+"+nullJavab.ToString ();

					disableSwipe ();
					mistakJavab ();

				}
			}


		
		}




	

		// Help counters are re-read every frame, so changes made by other objects or purchases
		// show at once.
		freeHelpCount = PlayerPrefs.GetInt ("pFreeHelpCount");
		refreshHelpCount = PlayerPrefs.GetInt ("pRefreshHelpCount");
		freeHelpText.GetComponent<Text> ().text = freeHelpCount.ToString ();
		refreshText.GetComponent<Text> ().text = refreshHelpCount.ToString ();

		if (victoryState == 0) {
			swipe ();
		}



		// In normal mode, reaching or passing the highest unlocked level stores that level as
		// current.
		if (gameType == 0) {

			if (currentLevel >= lastLevelOnlocked) {
				currentLevel = lastLevelOnlocked;
				PlayerPrefs.SetInt ("pCurrentLevel", currentLevel);
			}



			levelText.GetComponent<Text> ().text = level.ToString ();

		}



		score = PlayerPrefs.GetInt ("pscore");
		currentCoin = PlayerPrefs.GetInt ("pcurrentCoin");
		// javabForView is cleared only while tiles are selected. The last spelled word stays
		// displayed after release, and hideJavab compares against it.
		if (javabSelect.Count > 0) {
			javabForView = string.Empty;
		}
		for (int i = 0; i < javabSelect.Count; i++) {

			javabForView = javabForView + javabSelect [i].GetComponent<horoof> ().harf;
			javabView.GetComponent<Text> ().text = javabForView.ToString ();
			messageTexter  (javabForView.Length);
		}




		// In league mode Escape goes through skipLevel(0), so found words are credited before
		// leaving.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			
			if (gameType != 2) {
				SceneManager.LoadScene ("LevelManager");
			}else{
				skipLevel (0);
			}

		}


		if (refreshHelpCount < 1) {
			refreshButton.GetComponent<Image> ().color = Color.gray;
			refreshButton.GetComponent<Button> ().enabled = false;
		}


		// A tap within 0.4 units of the video button opens the ad panel once. touchselected stays
		// 1 until activeVideoButton clears it, which blocks repeated requests.
		if (victoryState == 0 && Input.GetMouseButtonDown (0)) {

			if (videoHelpButton && videoHelpButton.GetComponent<videoHelpActive> ().touchselected == 0) {

				Vector2 screenPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				Vector2 touchPos = Camera.main.ScreenToWorldPoint (screenPos);

				vidBDIst = Vector2.Distance (videoHelpButton.transform.position, touchPos);

				if (vidBDIst < 0.4 && vidBDIst > 0.001) {

					videoHelpPanel.SetActive (true);
					videoHelpButton.GetComponent<videoHelpActive> ().touchselected = 1;
					reqVideo ();
					disableSwipe ();
				}

			}

		}

	}



	public void videoHelpPanelActive(){

		videoHelpPanel.SetActive (true);
		reqVideo ();
		disableSwipe ();

	}

	public void videoIconActive(){

		videoHelpButton.SendMessage ("touchselectedOne");

	}
	public void videotouchselected(){


	}


	/// <summary>
	/// While the button is held, every frame adds each unselected tile within minDist of the
	/// pointer. Tiles therefore join in drag order and a tile cannot be added twice.
	/// </summary>
	public void swipe(){

		if (Input.GetMouseButton (0)) {
			rewPop.SetActive (false);
			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);


			foreach (var item in javabLockList) {

				t = Camera.main.ScreenToWorldPoint (firstPressPos);
				horoofDist = Vector2.Distance (item.transform.position, t);
				if (horoofDist < minDist && item.GetComponent<horoof> ().touchSelected == 0) {

					item.SendMessage ("changeSprit");
					item.SendMessage ("touchSelect");
					javabSelect.Add (item);

					bSendExWord.GetComponent<Button> ().enabled = false;
					bSendExWord.GetComponent<Image> ().color = Color.gray;
				}
			}

		}

		// The release position is tested once more so a tile reached in the last frame still
		// counts.
		if (Input.GetMouseButtonUp (0)) {

			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		

			foreach (var item in javabLockList) {

				t = Camera.main.ScreenToWorldPoint (firstPressPos); 
				horoofDist = Vector2.Distance (item.transform.position,t);

				if (horoofDist < minDist && item.GetComponent<horoof> ().touchSelected == 0) {

					item.SendMessage ("changeSprit");
					item.SendMessage ("touchSelect");
					javabSelect.Add (item);


				}
			}

			// Only selections between the shortest and longest word lengths are checked; any other
			// count shows a length message and releases the tiles.
			if (javabSelect.Count >= minJavab && javabSelect.Count <= maxJvab) {
				
				creatJavabCurrent ();
				scoreText.GetComponent<textAnimat> ().stat = 0;
				coinText.GetComponent<textAnimat> ().stat = 0;

			} else
			{
				if (javabSelect.Count > 0) {

					if (javabSelect.Count < minJavab) {

						javabView.GetComponent<Text> ().text = "کلمه باید حداقل " + minJavab + " حرف داشته باشد";
					}
					if (javabSelect.Count > maxJvab) {
						javabView.GetComponent<Text> ().text = "کلمه باید حداکثر " + maxJvab + " حرف داشته باشد";
					}
					messageTexter (34);
				}
				mistakJavab ();


			}


			// After each release, found entries are counted against javabha. The count can equal
			// the word total only at the last index, so winner runs once per completing release.
			dJavabCount = 0;
			for (int i = 0; i < javabha.Count; i++) {
				
				
				if (DJavabha [i] == javabha [i]) {
					dJavabCount++;

				}




				if (dJavabCount == javabha.Count) {
					winner ();
				}
			}
		}

	}

	/// <summary>
	/// A match inside the loop clears javabCurrent and the selection, so the later call finds
	/// nothing. An unmatched word reaches hideJavab through that final call.
	/// </summary>
	public void creatJavabCurrent(){
		javabCurrent = string.Empty;
		for (int i = 0; i < javabSelect.Count; i++) {

			javabCurrent = javabCurrent + javabSelect [i].GetComponent<horoof> ().harf;
			javabView.GetComponent<Text> ().text = javabCurrent.ToString ();
		}

		javabForHideCheker = javabCurrent;
		for (int a = 0; a < javabha.Count; a++) {
			
			if (DJavabha [a].Length < 2) {
				if (javabCurrent == javabha [a]) {

					chekTrueJavab ();

				}
			}


		}
		chekTrueJavab ();



	}

	/// <summary>
	/// lengthF becomes the sum of the lengths of earlier words, which is where this word's slots
	/// start in javabFull. With words "AB","CDE", matching "CDE" gives 2, so slots 2 to 4.
	/// </summary>
	public void chekTrueJavab ()
	{ //start

		lengthF = 0;

		for (int a = 0; a < javabha.Count; a++) { 
			
			// Only unfound entries are compared and javabCurrent is cleared on the first match, so
			// a duplicate word in javabha is marked once per submission.
			if (DJavabha [a].Length < 2) {
		
				if (javabCurrent == javabha [a]) {
					

					javabState [a] = 1;
					DJavabha [a] = javabCurrent;
					javabCurrent = string.Empty;
					for (int i = 0; i < a; i++) {

						lengthF += javabha [i].Length;

					}
					// trueJavab must run before the selection is cleared, because it reads the
					// selected tiles by position.
					trueJavab (lengthF,DJavabha[a]);
					javabSelect.Clear ();
				}
			} 
		}
		if (javabCurrent.Length > 0) {
			
			hideJavab ();
		}
	}

	/// <summary>
	/// Sends selected tile i to answer slot javabLength + i. Setting cellState 1 on the matching
	/// hidden tile keeps every help method from targeting a filled slot.
	/// </summary>
	public void trueJavab(int javabLength,string javabs)
	{ //start

		for (int i = 0; i < javabs.Length; i++) {

			javabSelect [i].SendMessage ("FirstSprit");

			javabSelect [i].GetComponent<SpriteRenderer> ().color = Color.yellow;
			javabSelect [i].GetComponent<horoof> ().harfDorost = 1;
			javabSelect [i].SendMessage ("goToJavab", javabFull [i+javabLength]);
			rahnamaJavab [i + javabLength].GetComponent<horoof> ().cellState = 1;


			if (i == 0) {
				javabSelect [i].SendMessage ("trueSounder");
				instTypoGraph ();
			}
		}

		// In league mode each found word adds 4 seconds to both the limit and the slider range.
		if (gameType == 2) {

			Debug.Log ("work rewpop");
			rewPop.SetActive (true);
			rewPop.GetComponentInChildren<Text> ().text = "+ 4 s";
			maxLTime += 4;
			timeSlider.GetComponent<Slider>().maxValue += 4;



		}

		// Tiles past the word's length are unselected and restored to their normal look.
		for (int i = javabs.Length; i < javabSelect.Count; i++) {
			javabSelect [i].SendMessage ("FirstSprit");
			javabSelect [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			javabSelect [i].GetComponent<horoof> ().touchSelected = 0;
		}

	} //end

	/// <summary>
	/// Restores every selected tile and clears the selection. The mistake sound plays once, and
	/// only when more than one tile was selected.
	/// </summary>
	public void mistakJavab()
	{ //start
		for (int i = 0; i < javabSelect.Count; i++) {

			javabSelect [i].SendMessage ("FirstSprit");
			javabSelect [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			javabSelect [i].GetComponent<horoof> ().touchSelected = 0;

			if (javabSelect.Count>1 && i==0) {
				javabSelect [i].SendMessage ("mistSounder");
			}

		}
		javabCurrent = string.Empty;
		javabSelect.Clear ();
	} //end

	/// <summary>
	/// The message backing grows 11.8 units per character, truncated: a length of 34 gives 401 wide
	/// and 60 high.
	/// </summary>
	public void messageTexter(int jLength){

		jBack.SetActive (true);
		float jTemp=(int)(jLength * 11.8f);
		jBack.GetComponent<RectTransform> ().sizeDelta = new Vector2 (jTemp, 60);

	}


	/// <summary>
	/// pHideWordsAllState is a '.'-terminated list of "asset-index" pairs: "0-12.2-5." gives
	/// hideWordNumber [0, 2] and hideWordStat [12, 5]. The empty piece after the last '.' is
	/// skipped, and a field that fails to parse becomes 0.
	/// </summary>
	public void getHideList(){

		hideWordsAllStat = PlayerPrefs.GetString ("pHideWordsAllState");

		int wNum=0;
		string[] wordPairList = hideWordsAllStat.Split ('.');

		hideWordNumber.Clear ();
		hideWordStat.Clear ();
		for (int i = 0; i < wordPairList.Length; i++) {
			
			if (wordPairList [i] != string.Empty) {
				
				string[] p = wordPairList [i].Split ('-');

				int.TryParse (p [0], out wNum);

				hideWordNumber.Add (wNum);

				int.TryParse (p [1], out wNum);

				hideWordStat.Add (wNum);

			}


		}
	}


	/// <summary>
	/// Looks up javabForView in each '-'-separated hidden word asset. A match is recorded through
	/// hideJavabCore unless the same asset and index pair is already saved. dontCountJavab stays 0
	/// only when the word is in no list, which enables the send-extra-word button.
	/// </summary>
	public void hideJavab(){
		int dontCountJavab = 0;

		if (javabForHideCheker.Length >= minJavab && javabForHideCheker.Length <= maxJvab) {

		for (int i = 0; i < hideWordsText.Count; i++) {

			hideWords = hideWordsText [i].text.Split ('-');
			for (int j = 0; j < hideWords.Length; j++) { 
				
				if (javabForView == hideWords [j]) {

					// With nothing recorded yet, the first match is recorded. Setting i and j to
					// their limits and then breaking leaves both loops.
					if (hideWordStat.Count == 0) {

						hideJavabCore (i, j);
						dontCountJavab = 1;
						j = hideWords.Length;
						i = hideWordsText.Count;

						break;

					} else {
						
						// Each saved pair is compared against the match (i, j). A pair with the
						// same index j but another asset raises noCount. A pair with the same j
						// and asset marks the word as found before. A pair with another index
						// raises count1, and when every pair differs the match is recorded.
						int count1 = 0, noCount = 0;

						for (int k = 0; k < hideWordStat.Count; k++) { 

							if (j == hideWordStat [k]) {	
							
								if (i != hideWordNumber [k]) {

									noCount++;

								}else{

									noCount--;
									javabView.GetComponent<Text> ().text = "این کلمه قبلا پیدا شده است!";
									messageTexter (30);
									dontCountJavab = 1;
								}


							}else {
								count1++;

								if (count1 == hideWordStat.Count) {

									hideJavabCore (i, j);
									dontCountJavab = 1;
									k = hideWordStat.Count;
									j = hideWords.Length;
									i = hideWordsText.Count;

									break;

								}

							}
						}



						if (noCount > 0) {

							hideJavabCore (i, j);
							dontCountJavab = 1;
							j = hideWords.Length;
							i = hideWordsText.Count;
							break;

						}

						// count1 one short of the list size means exactly one saved pair shares
						// index j. The word has then already been counted. For example, saved
						// "0-12." with a match in asset 0 at index 12 shows the message and
						// records nothing.
						if (count1 >= hideWordStat.Count - 1 && count1 < hideWordStat.Count) {

							javabView.GetComponent<Text> ().text = "این کلمه قبلا پیدا شده است!";
							dontCountJavab = 1;
							messageTexter (30);
						}

					}

				}
			}

		}
			mistakJavab ();

			if (dontCountJavab == 0) {

				bSendExWord.GetComponent<Button> ().enabled = true;
				bSendExWord.GetComponent<Image> ().color = Color.white;
			}

		} else {

			if (javabForHideCheker.Length < minJavab) {
				
				javabView.GetComponent<Text>().text = "کلمه باید حداقل "+minJavab+" حرف داشته باشد";
			}

			if(javabForHideCheker.Length>maxJvab) {
				javabView.GetComponent<Text>().text = "کلمه باید حداکثر "+maxJvab+" حرف داشته باشد";
			}

			messageTexter (34);
		}

		// The list is reloaded so the next check sees a pair appended by hideJavabCore.
		getHideList ();

		for (int i = 0; i < javabSelect.Count; i++) {

			javabSelect [i].SendMessage ("FirstSprit");
			javabSelect [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			javabSelect [i].GetComponent<horoof> ().touchSelected = 0;

		}
		javabCurrent = string.Empty;
		javabSelect.Clear();

	}



	public void hideJavabCore(int i,int j){

		// Appends the pair in the format getHideList parses and saves it straight away, so the
		// find survives leaving the scene.
		hideWordsAllStat += i.ToString () + "-" + j.ToString () + ".";
		PlayerPrefs.SetString ("pHideWordsAllState", hideWordsAllStat);
		trailInstancer.SendMessage ("trailInst");
		instTypoGraph ();
	}

	public void instTypoGraph(){
		
		GameObject typoParent = GameObject.Find ("typoParent");
		// Needs a scene object named typoParent. The sprite index is 0 to 4, since the integer
		// upper bound is exclusive, and the popup is destroyed after 3 seconds.
		GameObject typo = Instantiate (typoPrefab, typoParent.transform.position, Quaternion.identity);
		typo.transform.SetParent (typoParent.transform);
		typo.GetComponent<Image> ().sprite = typoSprit [UnityEngine.Random.RandomRange(0,5)];
		Destroy (typo, 3f);
	}





	public void ChallengTypoGraph(){

		GameObject typoParent = GameObject.Find ("typoParent");
		GameObject typo = Instantiate (typoPrefabChalleng, typoParent.transform.position, Quaternion.identity);
		typo.transform.SetParent (typoParent.transform);
		Destroy (typo, 3f);

	}

	public void winner()
	{ //start

		// pLevelGo counts wins since the last full-screen ad. From level 11 on, the fourth win
		// requests one, and requestFullAd resets the counter when an ad arrives.
		int levelGo=PlayerPrefs.GetInt("pLevelGo");
		levelGo++;
		PlayerPrefs.SetInt("pLevelGo",levelGo);
		Debug.Log (PlayerPrefs.GetInt ("pLevelGo"));
		if (level > 10 && levelGo>3)
		{

			reqFullBanner ();


		}
		print ("Victory ");



		pausePanel.SetActive (true);
		Vector3 pPStart = new Vector3 (0, 4, -10);
		GameObject particlesClone=Instantiate (particlesObj, pPStart, Quaternion.identity);
		Destroy (particlesClone, 1.5f);

		victoryState = 1;

		if (gameType == 0) {

			// Only the newest unlocked level, where level equals giftLevel, pays score and coins
			// and unlocks the next level. Replaying an older level just moves to nextLevel.
			if (giftLevel == level) {

				PlayerPrefs.SetInt ("pScoreStat", 1);
				PlayerPrefs.SetInt ("pCoinStat", 1);
				giftLevel = giftLevel + 1;
				lastLevelOnlocked = lastLevelOnlocked + 1;

				switch (arenaNum) {
				case 1:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA1",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA1",giftLevel);
					}
					break;
				case 2:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA2",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA2",giftLevel);
					}
					break;
				case 3:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA3",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA3",giftLevel);
					}			
					break;
				case 4:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA4",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA4",giftLevel);

					}
					break;
				case 5:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA5",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA5",giftLevel);
					}
					break;
				case 6:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA6",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA6",giftLevel);
					}
					break;
				case 7:
					{
						PlayerPrefs.SetInt ("plastLevelOnlockedA7",lastLevelOnlocked);
						PlayerPrefs.SetInt ("pgiftLevelA7",giftLevel);
					}
					break;
				}




				currentLevel = lastLevelOnlocked;
				PlayerPrefs.SetInt ("pCurrentLevel", currentLevel);
				currentCoin=PlayerPrefs.GetInt ("pcurrentCoin");
				score=PlayerPrefs.GetInt ("pscore");
				currentCoin = currentCoin + coinPlus;
				score = score + scorePlus;
				PlayerPrefs.SetInt ("pcurrentCoin", currentCoin);
				PlayerPrefs.SetInt ("pscore", score);


				// winMessageCHeker uses the totalLevelOnlocked summed in Start, so it does not
				// include the level unlocked just above.
				winMessageCHeker ();

				achiveNotifCheker ();
		
				} else if (giftLevel != level) {

				PlayerPrefs.SetInt ("pScoreStat", 0);
				PlayerPrefs.SetInt ("pCoinStat", 0);
				print (" work gifchek");
				currentLevel = nextLevel;
				PlayerPrefs.SetInt ("pCurrentLevel", currentLevel);


				}

			} else if (gameType == 1) {
				

				getChalangeLevel ();

			} else if (gameType == 2) {

				leagueType = PlayerPrefs.GetInt ("pLeagueType");

				// League mode picks a random arena 1 to 7 and a level from 15 up to five short of
				// that arena's line count, then stores both for the next scene.
				int arena = UnityEngine.Random.Range (1, 8);
				nextLevel = UnityEngine.Random.Range (15, allLevelCount [arena - 1]-5);

				leagueLevel = PlayerPrefs.GetInt ("pLeagueLevel");

			if (leagueType == 1) {

				leagueLevel++;

			} else if (leagueType == 2) {
				
				leagueLevel += levelType;

			} else if (leagueType == 3) {
				
				// leagueType 3 adds the word count plus one point per full 12 seconds left,
				// divided by resetTimer. Four words with 30 seconds left give 4 + 2 = 6, or 3
				// after a timer reset.
				leagueLevel += (levelType + (int)((maxLTime - curTime) / 12))/resetTimer;
				int coinCount = (levelType + (int)((maxLTime - curTime) / 12))/resetTimer;
				giftText02.GetComponent<Text> ().text = coinCount.ToString();
			}



				PlayerPrefs.SetInt ("pCurrentLevel", nextLevel);
				PlayerPrefs.SetInt ("pArenaNum", arena);
				arenaNum=arena;
				PlayerPrefs.SetInt ("pLeagueArenaNum", arena);
				PlayerPrefs.SetInt ("pNextLevel", nextLevel);
				PlayerPrefs.SetInt ("pLeagueNextLevel", nextLevel);
				PlayerPrefs.SetInt ("pLeagueLevel",leagueLevel); 

				bNextLevel.GetComponent<Button> ().enabled = true;

			print (" win League");

				scoreText.GetComponent<Text> ().text = leagueLevel.ToString ();

			}


	} //end


	/// <summary>
	/// Uses += on a field that starts at zero, so it must run only once per scene. Thresholds:
	/// under 20 gives 5, 20 to 99 gives 10, 100 to 249 gives 20, and 250 or more gives 25.
	/// </summary>
	public void totalProces(){

		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA1");
		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA2");
		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA3");
		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA4");
		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA5");
		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA6");
		totalLevelOnlocked += PlayerPrefs.GetInt ("plastLevelOnlockedA7");

		if (totalLevelOnlocked < 20) {

			bookIcon.GetComponent<bookResize> ().maxVal = 5;

		} else if (totalLevelOnlocked >= 20 & totalLevelOnlocked < 100) {

			bookIcon.GetComponent<bookResize> ().maxVal = 10;

		} else if (totalLevelOnlocked >= 100 & totalLevelOnlocked < 250) {

			bookIcon.GetComponent<bookResize> ().maxVal = 20;

		} else if (totalLevelOnlocked >= 250) {

			bookIcon.GetComponent<bookResize> ().maxVal = 25;

		}

	}



	public void winMessageCHeker(){

		levelAchiveLast = PlayerPrefs.GetInt ("pLevelAchiveLast");
		if (totalLevelOnlocked >= levelAchive [levelAchiveLast]) {

			activeAchiveCount++;
			levelAchiveLast++;
			PlayerPrefs.SetInt ("pLevelAchiveLast", levelAchiveLast);

		}


	
		// These messages appear only when the total is exactly 50 or 100, so passing the value
		// without stopping on it shows nothing.
		if (totalLevelOnlocked == 50) {
			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "چالش روزانه فعال شد!";
		} 
		if (totalLevelOnlocked == 100) {
			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "لیگ آنلاین فعال شد!";
		} 


		// An arena counts as newly opened while it has no unlocked levels and the score reaches
		// its stored requirement. Each such arena adds one achievement and one season step.
		if (PlayerPrefs.GetInt ("plastLevelOnlockedA2") == 0 && score >= PlayerPrefs.GetInt ("pArenaTwoReqCoin")) {
			seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");

			activeAchiveCount++;
			seasonAchiveLast++;
			PlayerPrefs.SetInt ("pSeasonAchiveLast", seasonAchiveLast);

			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "فصل دوم باز شد.";
		} 
		if (PlayerPrefs.GetInt ("plastLevelOnlockedA3") == 0 && score >= PlayerPrefs.GetInt ("pArenaThreeReqCoin")) {

			seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");

			activeAchiveCount++;
			seasonAchiveLast++;
			PlayerPrefs.SetInt ("pSeasonAchiveLast", seasonAchiveLast);

			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "فصل سوم باز شد.";
		} 
		if (PlayerPrefs.GetInt ("plastLevelOnlockedA4") == 0 && score >= PlayerPrefs.GetInt ("pArenaFourReqCoin")) {

			seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");

			activeAchiveCount++;
			seasonAchiveLast++;
			PlayerPrefs.SetInt ("pSeasonAchiveLast", seasonAchiveLast);

			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "فصل چهارم باز شد.";
		} 
		if (PlayerPrefs.GetInt ("plastLevelOnlockedA5") == 0 && score >= PlayerPrefs.GetInt ("pArenaFiveReqCoin")) {

			seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");

			activeAchiveCount++;
			seasonAchiveLast++;
			PlayerPrefs.SetInt ("pSeasonAchiveLast", seasonAchiveLast);

			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "فصل پنجم باز شد.";
		} 

		if (PlayerPrefs.GetInt ("plastLevelOnlockedA6") == 0 && score >= PlayerPrefs.GetInt ("pArenaSixReqCoin")) {

			seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");

			activeAchiveCount++;
			seasonAchiveLast++;
			PlayerPrefs.SetInt ("pSeasonAchiveLast", seasonAchiveLast);

			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "فصل ششم باز شد.";
		} 
		if (PlayerPrefs.GetInt ("plastLevelOnlockedA7") == 0 && score >= PlayerPrefs.GetInt ("pArenaSevenReqCoin")) {

			seasonAchiveLast = PlayerPrefs.GetInt ("pSeasonAchiveLast");

			activeAchiveCount++;
			seasonAchiveLast++;
			PlayerPrefs.SetInt ("pSeasonAchiveLast", seasonAchiveLast);

			winMessagePanel.SetActive (true);
			winMessageText.GetComponent<Text> ().text = "فصل هفتم باز شد.";
		} 



	}

	/// <summary>
	/// Buttons are disabled this way only in league mode; other modes leave them active.
	/// </summary>
	public void disableButton(GameObject Obj){

		if (gameType == 2) {

			Obj.GetComponent<Image> ().color = Color.gray;
			Obj.GetComponent<Button> ().enabled = false;

		}



	}

	/// <summary>
	/// Tiles are created row by row. Column j sits at pivot.x - (1.9·j + 1)·cellSize, so column 0
	/// is rightmost. For tabSize 4, cellSize is 0.4875 and neighbouring tiles are about 0.93 units
	/// apart.
	/// </summary>
	public void harfCreator()
	{ //start
		int code = 0;
		Vector3 pivot1 = pivotPos [0];
		float cellSize=3.9f/(tabSize*2);
		for (int i = 0; i < tabSize; i++) {
			for (int j = 0; j < tabSize; j++) {
				float valI = i * 1.9f;
				float valJ = j * 1.9f;
				GameObject harfClone = Instantiate (harfPrefab);
				harfClone.GetComponent<horoof> ().tabsize = tabSize;
				javabLockList.Add (harfClone);
				harfClone.name = "harf_" + code.ToString ();
				code++;

				harfClone.transform.position = new Vector3 (pivot1.x - (valJ * cellSize + cellSize), pivot1.y - (valI * cellSize + cellSize), -0.1f);

				float scaleV = 3f / tabSize / 2.1f;
				harfClone.transform.SetParent (this.transform,true);
				harfClone.GetComponent<horoof> ().firstScale = scaleV;

			}
		}




		// javabNum records each tile's list index; the tile is told its own position and which
		// manager owns it.
		for (int i = 0; i < javabLockList.Count; i++) {
			
			javabLockList [i].GetComponent<horoof> ().javabNum = i;
			javabLockList [i].GetComponent<horoof> ().gManager = this.gameObject;
		}


	} //end

	public void JavabCreator(){ //start

		int countJ = 0;
		int countFullWord = 0;
		int jNum = 0;

		// Packs words into icount rows greedily: a word joins the current row while the row's
		// letters plus separators stay within jcount. With jcount 12 and lengths 3, 4, 5, the rows
		// are "abc-defg-" and "hijkl-".
		for (int i = 0; i < icount; i++)
		{ //start
			cuj.Add(String.Empty);
			for (int j = jNum; j < levelType; j++) {


				if (countFullWord + javabha [j].Length <=jcount) {
					jNum++;
					cuj [i] += javabha [j];
					cuj [i] += "-";
					countFullWord = countFullWord + javabha [j].Length + 1;

				} else {
					// Ending the inner loop leaves jNum on the word that did not fit, so the next
					// row starts with it.
					j = levelType;
					countFullWord = 0;
				}
			}

		}

		Vector3 pivot1 = pivotPos [2];
		float javabcellSize = 4.33f / jcount;
		int missCell = 0;
		float replus = 0;

		for (int i = 0; i < cuj.Count; i++) { //start

			float colSoom = (javabcellSize / 2);
			float rowSoom = colSoom;
			// Each row is centred: an unused count of jcount - rowLength + 1 shifts it by half
			// that many cells. A 6-character row with jcount 12 shifts 3.5 cells. replus moves
			// short boards down while it is positive.
			missCell = jcount - cuj [i].Length +1;
			replus = 0.86f-((icount)/2.42f)*javabcellSize ;

			if (missCell > 0) {
				
				colSoom = colSoom + (float)missCell / 2 * javabcellSize;
			}

			if (replus > 0) {
				rowSoom = rowSoom + replus;
			}




			for (int j = 0; j < cuj [i].Length; j++) {  


				// countJ walks cuJavab in step with the rows, because the rows joined equal
				// cuJavab. Separators get no slot, so javabFull indices count letters only, in
				// word order.
				if (cuJavab [countJ].ToString() != "-") {

					if (cuJavab [countJ].ToString () != String.Empty) {

						GameObject javabClone = Instantiate (javabPrefab);
						GameObject harfClone2 = Instantiate (harfPrefab);


						javabClone.name = "javab_" + countJ.ToString ();
						harfClone2.name = "harf_rahnama_" + countJ.ToString ();
						javabFull.Add (javabClone);


						javabClone.transform.position = new Vector3 (pivot1.x - (j * javabcellSize) - colSoom, pivot1.y - (i * javabcellSize) - rowSoom, 0);
						// Each slot gets a hidden tile at the same spot, slightly in front,
						// holding the expected letter. The help methods target these tiles.
						harfClone2.transform.position = new Vector3 (pivot1.x - (j * javabcellSize) - colSoom, pivot1.y - (i * javabcellSize) - rowSoom, -.05f);
						harfClone2.GetComponent<horoof> ().typeHarf = 0;
						harfClone2.SetActive (false);
						rahnamaJavab.Add (harfClone2);
						javabPos.Add (javabClone.transform.position);
						javabClone.transform.localScale = new Vector3 (javabcellSize / 2.6f, javabcellSize / 2.6f, javabcellSize / 2.6f);
						harfClone2.transform.localScale = new Vector3 (javabcellSize / 2.9f, javabcellSize / 2.9f, javabcellSize / 2.9f);

						harfClone2.GetComponent<horoof> ().harf = cuJavab [countJ].ToString ();
						javabClone.transform.SetParent (this.transform, true);
						harfClone2.transform.SetParent (this.transform, true);

					}



				}


				countJ++;
			}  


		} //end

		// Boards with fewer than four letter slots cannot use the multi-letter help.
		if (javabFull.Count < 4) {
			grayObj (sumDorostButtonImage1);
			grayObj (sumDorostButtonImage2);
			sumDorostButton.GetComponent<Button> ().enabled = false;
		}



	} //end

	/// <summary>
	/// Sets a flag for each of the eight directions on every tile in row-major order. Row 0 has no
	/// up, the last row has no down, column 0 has no right and the last column has no left. Edge
	/// tiles set midleChek to 0; a tile still at 1 afterwards gets all four diagonals.
	/// </summary>
	public void chekNeighbor()
	{ //start
		for (int i = 0; i < (tabSize * tabSize); i++) {
			if (i < tabSize) {

				javabLockList [i].GetComponent<horoof> ().upState = 0;
				javabLockList [i].GetComponent<horoof> ().upRight = 0;
				javabLockList [i].GetComponent<horoof> ().upLeft = 0;
				if (i != tabSize - 1) {
					javabLockList [i].GetComponent<horoof> ().downLeft = 1;
					javabLockList [i].GetComponent<horoof> ().neighbor += 1;
				}
				if (i != 0) {
					javabLockList [i].GetComponent<horoof> ().downRight = 1;
					javabLockList [i].GetComponent<horoof> ().neighbor += 1;
				}

				javabLockList [i].GetComponent<horoof> ().midleChek = 0;

			} else {
				javabLockList [i].GetComponent<horoof> ().upState = 1;
				javabLockList [i].GetComponent<horoof> ().neighbor += 1;

			}


			if (i > (tabSize * tabSize - tabSize - 1)) {
				javabLockList [i].GetComponent<horoof> ().downState = 0;
				javabLockList [i].GetComponent<horoof> ().downRight = 0;
				javabLockList [i].GetComponent<horoof> ().downLeft = 0;
				if (i != (tabSize * tabSize - 1)) {
					javabLockList [i].GetComponent<horoof> ().upLeft = 1;
					javabLockList [i].GetComponent<horoof> ().neighbor += 1;
				}
				if (i != (tabSize * tabSize - tabSize)) {
					javabLockList [i].GetComponent<horoof> ().upRight = 1;
					javabLockList [i].GetComponent<horoof> ().neighbor += 1;
				}

				javabLockList [i].GetComponent<horoof> ().midleChek = 0;
			} else {
				javabLockList [i].GetComponent<horoof> ().downState = 1;
				javabLockList [i].GetComponent<horoof> ().neighbor += 1;

			}
			for (int j = 0; j < tabSize; j++) {


				// Matching column 0, j·tabSize, ends the scan early by setting j to tabSize.
				if (i == (j * tabSize)) {
					
					javabLockList [i].GetComponent<horoof> ().rightState = 0;
					javabLockList [i].GetComponent<horoof> ().upRight = 0;
					javabLockList [i].GetComponent<horoof> ().downRight = 0;
					if (j != tabSize - 1) {
						javabLockList [i].GetComponent<horoof> ().downLeft = 1;
						javabLockList [i].GetComponent<horoof> ().neighbor += 1;
					}
					if (j != 0) {
						javabLockList [i].GetComponent<horoof> ().upLeft = 1;
						javabLockList [i].GetComponent<horoof> ().neighbor += 1;
					}

					j = tabSize;
					javabLockList [i].GetComponent<horoof> ().midleChek = 0;

				} else {
					javabLockList [i].GetComponent<horoof> ().rightState = 1;
					javabLockList [i].GetComponent<horoof> ().neighbor += 1;

				}
			}


			for (int j = 1; j <= tabSize; j++) {

				// The same scan for the last column, j·tabSize - 1, ending early by setting j past
				// tabSize.
				if (i == (j * tabSize-1)) {
					
					
					javabLockList [i].GetComponent<horoof> ().leftState = 0;
					javabLockList [i].GetComponent<horoof> ().upLeft = 0;
					javabLockList [i].GetComponent<horoof> ().downLeft = 0;

					if (j != tabSize) {
						javabLockList [i].GetComponent<horoof> ().downRight = 1;
						javabLockList [i].GetComponent<horoof> ().neighbor += 1;
					}
					if (j != 1) {
						javabLockList [i].GetComponent<horoof> ().upRight = 1;
						javabLockList [i].GetComponent<horoof> ().neighbor += 1;
					}

					j = tabSize+1;
					javabLockList [i].GetComponent<horoof> ().midleChek = 0;
				} else {
					javabLockList [i].GetComponent<horoof> ().leftState = 1;
					javabLockList [i].GetComponent<horoof> ().neighbor += 1;

				}

			}


			if (javabLockList [i].GetComponent<horoof> ().midleChek == 1) {

				javabLockList [i].GetComponent<horoof> ().upRight = 1;
				javabLockList [i].GetComponent<horoof> ().upLeft = 1;
				javabLockList [i].GetComponent<horoof> ().downRight = 1;
				javabLockList [i].GetComponent<horoof> ().downLeft = 1;
				javabLockList [i].GetComponent<horoof> ().neighbor += 4;


			}






		}


	} //end

	/// <summary>
	/// Each tile builds its neighborList after chekNeighbor has set its flags; setHoroof reads
	/// these lists, so it must run afterwards.
	/// </summary>
	public void setNeighbor()
	{ //start
		for (int i = 0; i < (tabSize * tabSize); i++) {

			javabLockList [i].SendMessage ("neighborListCreat");

		}
	} //end

	public void setHoroof()
	{ //start

		// All words are joined without separators, so the chain runs through them end to start and
		// each word begins next to the previous word's last letter.
		string fullJavab = string.Empty;
		for (int i = 0; i < javabha.Count; i++) {

			fullJavab += javabha [i];

		}



		string fillerHarf = string.Empty;
		int cellIndex = StartCell;
		jACell.Add (cellIndex);
		GameObject currentCell = javabLockList [cellIndex];
		currentCell.GetComponent<horoof> ().WordState = 1;


		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		for (int j = 1; j < fullJavab.Length; j++) {
			
			int neighborCount = currentCell.GetComponent<horoof> ().neighborList.Count;


			int neighborIndex;

			int redraws=0;

			// For each further letter, a random neighbour of the current cell is tried. Range(0,
			// n·100)/100 yields 0 to n-1 evenly. Up to five extra draws replace tries that hit
			// used cells.
			for (int i = 0; i < neighborCount; i++) {


				int neighborRange = neighborCount * 100;

				neighborIndex = UnityEngine.Random.Range (0, neighborRange);
				neighborIndex = neighborIndex / 100;

				int neighborCell = currentCell.GetComponent<horoof> ().neighborList [neighborIndex];

				if (javabLockList [neighborCell].GetComponent<horoof> ().WordState == 0) {
					cellIndex = neighborCell;
					
					currentCell = javabLockList [cellIndex];
					currentCell.GetComponent<horoof> ().WordState = 1;

					int differentCells = 0;

					// A fresh cell is added only if it is not already in jACell; then i is set to
					// the end to stop trying neighbours for this letter.
					for (int k = 0; k < jACell.Count; k++) {
						if (jACell [k] != cellIndex) {
							differentCells++;

							if (differentCells == jACell.Count) {
								jACell.Add (cellIndex);
								i = neighborCount;
							}
						}
					}



				} else {
					
					if (redraws < 5) {
						redraws++;
						i--;


					}

				}

					
			}




		}//draw Cell



		// A chain that got stuck is shorter than the letter count, so the scene reloads and tries
		// a new random chain.
		if (jACell.Count == fullJavab.Length) {
		
			for (int i = 0; i < fullJavab.Length; i++) {
				
				javabLockList [jACell [i]].GetComponent<horoof> ().harf = fullJavab [i].ToString ();
				loadImage.SetActive (false);
			}
		} else {
			
			print (" reset scene ");
			Application.LoadLevel ("level_01");
	

		}

		// Every cell outside the chain gets a random filler letter from the first 34 entries of
		// horoofAll and joins rahnamaJavabQalat.
		for (int i = 0; i < javabLockList.Count; i++) {
			
			if (javabLockList [i].GetComponent<horoof> ().WordState == 0) {

				fillerHarf= javabLockList [i].GetComponent<horoof> ().horoofAll [UnityEngine.Random.RandomRange(0,34)];
				javabLockList [i].GetComponent<horoof> ().harf=fillerHarf.ToString ();


				rahnamaJavabQalat.Add (javabLockList [i]);


			}

		}

		if (jACell.Count == fullJavab.Length && tabSize > 2 && cuJavab.Length>4) {

			// The upper bound is exclusive, so the last filler tile is never replaced. The chosen
			// tile is hidden and marked selected so it cannot join a word, and the video help
			// button is placed on it.
			int rahVideo = UnityEngine.Random.RandomRange (0, rahnamaJavabQalat.Count - 1);

			rahnamaJavabQalat [rahVideo].GetComponent<horoof> ().touchSelected = 1;
			rahnamaJavabQalat [rahVideo].SetActive (false);
			videoHelpButton = Instantiate (pVideoHelpButton, rahnamaJavabQalat [rahVideo].transform.position, Quaternion.identity);
			videoHelpButton.transform.localScale = new Vector3 (3 / (float)tabSize / 2.1f, 3 / (float)tabSize / 2.1f, 3 / (float)tabSize / 2.1f);
			videoHelpButton.GetComponent<videoIcon> ().gmanager = this.gameObject;
		}


	} //end

	void OnDisable()
	{ //start

	} //end

	/// <summary>
	/// Flattens the arena's lines into allWords, recording each line's word count. The line
	/// "ab-cd-ef" adds 3 words and a count of 3.
	/// </summary>
	public void allWordsCreat(){ //start

		for (int j = 0; j < curWordText.Length; j++) {

			string[] jWords = curWordText [j].Split ('-');
			levelJavabCount.Add (jWords.Length);

			for (int l = 0; l < jWords.Length; l++) {

				allWords.Add (jWords [l]);

			}



		}




	}
	public void LevelWords()
	{ //start


		 
		// levCount becomes the index of this level's first word in allWords, the sum of the word
		// counts of all earlier lines. It accumulates, so the method runs once per scene.
		for (int i = 0; i < level-1; i++) {
			levCount = levCount + levelJavabCount [i];

		}

		javabha.Clear ();
		for (int i = 0; i < levelType; i++) {
			if (i == levelType - 1) {

				// The last word of the line loses its final character, so each line is expected to
				// carry one extra character after its last word.
				string lastWord = allWords [i + levCount];
				string lastAnswer=string.Empty;
				for (int k = 0; k < lastWord.Length - 1; k++) {
					lastAnswer += lastWord [k];
				}


				javabha.Add (lastAnswer);
				DJavabha.Add (",");
				javabState.Add (0);
			
			} else {
			
				javabha.Add (allWords [i + levCount]);
				DJavabha.Add (",");
				javabState.Add (0);

			}



		}




		// minJavab and maxJvab bound the selection length that swipe and hideJavab accept.
		minJavab = javabha [0].Length;
		maxJvab = javabha [0].Length;
		for (int i = 1; i < javabha.Count; i++) {
			if (javabha [i].Length < minJavab) {
				minJavab = javabha [i].Length;
			}

			if (javabha [i].Length > maxJvab) {
				maxJvab = javabha [i].Length;
			}
		}


		//for Hide :
		javabhaLength = 0;
		for (int i = 0; i < javabha.Count; i++) {
			
			javabhaLength += javabha [i].Length;
		}



	}

	/// <summary>
	/// tabSize = ceil(sqrt(lineLength + words - pivotFixer)). The line "abc-defg-hijkl" plus its
	/// extra character has length 15; with 3 words that is sqrt(18), giving 5. A lone word on an
	/// 8-character line gives sqrt(10), or 4 instead of 3.
	/// </summary>
	public void levelTypeProcces(){

		int typeLvel = (level - 1);
		int lvelPivot = 0;
		levelType = levelJavabCount [typeLvel];
		int pivotFixer = 0;
		if (curWordText [typeLvel].Length < 3) {
			pivotFixer = 1;
		}
		if (levelType == 1 && curWordText [typeLvel].Length == 8) {
			pivotFixer = -1;
		}
		lvelPivot = Mathf.CeilToInt (Mathf.Sqrt (curWordText [typeLvel].Length + levelType - pivotFixer));

		tabSize = lvelPivot;


		// Grids under 3 get no red marks in Start, and their filler help is disabled.
		if (tabSize < 3) {
			qalatButton.GetComponent<Image> ().color = Color.gray;
			qalatButton.GetComponent<Button> ().enabled = false;
		}

		if (levelType < 2) {

			oneDorostButtonImage1.GetComponent<Image> ().color = Color.gray;
			oneDorostButtonImage2.GetComponent<Image> ().color = Color.gray;
			oneDorostButton.GetComponent<Button> ().enabled = false;
		}






	}

	public void rahnamaSumDorost(){
		int sumDorostCount = PlayerPrefs.GetInt ("pSumDorostCount");
		sumDorostCount++;
		PlayerPrefs.SetInt ("pSumDorostCount", sumDorostCount);

		// Candidates are hidden tiles whose slot is not filled and that are not already targeted.
		List<GameObject> tempNoCell = new List<GameObject> ();
		for (int i = 0; i < rahnamaJavab.Count; i++) {

			if (rahnamaJavab [i].GetComponent<horoof> ().cellState == 0 && rahnamaJavab [i].GetComponent<horoof> ().touchSelected == 0) {
				
				tempNoCell.Add (rahnamaJavab [i]);

			} 
		}

		if (currentCoin >= 100) {
			
			grayObj (sumDorostButtonImage1);
			grayObj (sumDorostButtonImage2);
			disableObj (sumDorostButton);

			// Half the open tiles, rounded down, are targeted at distinct random indices: 7 open
			// tiles gives 3. The exclusive upper bound leaves the last candidate out.
			int cellHelpCount = tempNoCell.Count / 2;

			int i = 0;

			while (i < cellHelpCount) {

				int ranNum = UnityEngine.Random.Range (0, tempNoCell.Count - 1);

				if (randNumlist.Count == 0) {

					randNumlist.Add (ranNum);
					i++;

				} else {

					int differentCount = 0;
					for (int j = 0; j < randNumlist.Count; j++) {
						
						if (ranNum != randNumlist [j]) {
							differentCount++;
						}


					}

					if (differentCount == randNumlist.Count) {
						
						randNumlist.Add (ranNum);
						i++;
					} 

				}


			}

			for (int i2 = 0; i2 < randNumlist.Count; i2++) {
				GameObject clone = Instantiate (dorostPrefab, SumDorostSource.transform.position, Quaternion.identity);
				clone.GetComponent<instMover> ().jTarget = tempNoCell [randNumlist [i2]];

			}
			coinRemove (100,1);
		}else{
			
			disableSwipe ();
			shopPanel.SetActive (true);


		}




	}

	public void rahnamaOneDorost(){
		
		int oneDorostCount = PlayerPrefs.GetInt ("pOneDorostCount");
		oneDorostCount++;
		PlayerPrefs.SetInt ("pOneDorostCount", oneDorostCount);

		if (currentCoin >= 60) {
			
		grayObj (oneDorostButtonImage1);
		grayObj (oneDorostButtonImage2);
		disableObj (oneDorostButton);
		int randWord = 0;


		int lockSelect = 0;

		// Keeps drawing until it lands on an unfound word, so at least one word must still be
		// unfound.
		while(lockSelect!=1) {
			randWord = UnityEngine.Random.Range (0, javabha.Count);

			if (javabState [randWord] == 0) {

				lockSelect = 1;

			}
		}


		int javabLength = 0;

			// The word's first hidden tile sits after all letters of earlier words; every
			// untargeted tile of the word gets a clone.
			if (randWord > 0) {

				for (int i = 0; i < randWord; i++) {

					javabLength += javabha [i].Length;


				}



			}

		print ("randseed = " + randWord + " jstart = " + javabLength);

		for (int i = javabLength; i < javabLength + javabha [randWord].Length; i++) {
			if (rahnamaJavab [i].GetComponent<horoof> ().touchSelected == 0) {

				
				GameObject clone = Instantiate (dorostPrefab, oneDorostSource.transform.position, Quaternion.identity);
				clone.GetComponent<instMover> ().jTarget = rahnamaJavab [i];


			}
		}

		coinRemove (60,1);
		}else{
			
			disableSwipe ();
			shopPanel.SetActive (true);
			
		
		}

	}


	public void rahnamaDorostStart(){

		// Shows the first letter of word level % wordCount. Level 7 with 3 words picks word 1,
		// whose tile follows word 0's letters.
		int levProcces = level % javabha.Count;

		int javabLength = 0;

		for (int i = 0; i < levProcces; i++) {

			javabLength += javabha [i].Length;

		}

		rahnamaJavab [javabLength].SetActive (true);
	}



	public void freeHelpDorost(){

		int freeHelpDorostCount = PlayerPrefs.GetInt ("pFreeDorostCount");
		freeHelpDorostCount++;
		PlayerPrefs.SetInt ("pFreeDorostCount", freeHelpDorostCount);


		freeHelpCount = PlayerPrefs.GetInt ("pFreeHelpCount");
		int randSlot = 0;
		if (freeHelpCount > 0) {
			int revealed = 0, draws = 0;
			// Draws random slots until an open one is found, giving up after as many draws as
			// there are slots. The free counter only drops when a clone is spawned, and the help
			// costs 1 score and no coins.
			while (revealed == 0) {

				randSlot = UnityEngine.Random.Range (0, rahnamaJavab.Count);
				if (rahnamaJavab [randSlot].GetComponent<horoof> ().touchSelected == 0 &
				    rahnamaJavab [randSlot].GetComponent<horoof> ().cellState == 0) {

					GameObject clone = Instantiate (dorostPrefab, helpSource.transform.position, Quaternion.identity);
					clone.GetComponent<instMover> ().jTarget = rahnamaJavab [randSlot];
					freeHelpCount--;
					PlayerPrefs.SetInt ("pFreeHelpCount", freeHelpCount);
					revealed = 1;
					coinRemove (0,1);
				}
				draws++;
				if (javabFull.Count <= draws) {
					break;
				}
			}

		} else {
			disableSwipe ();
			shopPanel.SetActive (true);
		}



	}




	public void refreshHelp(){

		refreshHelpCount = PlayerPrefs.GetInt ("pRefreshHelpCount");

		if (refreshHelpCount > 0) {

			refreshHelpCount--;
			PlayerPrefs.SetInt ("pRefreshHelpCount", refreshHelpCount);
			refreshText.GetComponent<Text> ().text = refreshHelpCount.ToString ();

			for (int i = 0; i < javabLockList.Count; i++) {

				javabLockList [i].GetComponent<horoof> ().startHarfScale = 1;
			}


			string horoofS = string.Empty;
			// Only filler tiles not used in a found word are re-rolled. On grids over 3 each has a
			// one-in-two chance of a new letter; on smaller grids every one changes.
			for (int i = 0; i < rahnamaJavabQalat.Count; i++) {

				if (rahnamaJavabQalat [i].GetComponent<horoof> ().harfDorost != 1) {
					
					if (tabSize > 3) {
						
						int rNumber = UnityEngine.Random.Range (0, 2);

						if (rNumber == 1) {

							horoofS = rahnamaJavabQalat [i].GetComponent<horoof> ().horoofAll [UnityEngine.Random.RandomRange (0, 34)];
							rahnamaJavabQalat [i].GetComponent<horoof> ().harf = horoofS.ToString ();


							if (rahnamaJavabQalat [i]) {
								rahnamaJavabQalat [i].SendMessage ("harfAdad");
							}

							print ("workRefHelp");
						}
						
					} else {



						horoofS = rahnamaJavabQalat [i].GetComponent<horoof> ().horoofAll [UnityEngine.Random.RandomRange (0, 34)];
						rahnamaJavabQalat [i].GetComponent<horoof> ().harf = horoofS.ToString ();




						if (rahnamaJavabQalat [i]) {

							rahnamaJavabQalat [i].SendMessage ("harfAdad");
							print ("workRefHelp");
						}




					}



					rahnamaJavabQalat [i].GetComponent<SpriteRenderer> ().color = Color.white;
					rahnamaJavabQalat [i].GetComponent<horoof> ().touchSelected = 0;

				}

			}

			// Re-marks the first levelType filler tiles red after the colours were reset above.
			if (tabSize > 2) {
				rahnamaQalatStart ();
			}
			coinRemove (0,1);
		}

	}

	public void changeLevelFunc()
	{ //start


		if (currentCoin >= 100) {



			// Costs 100 coins and 5 score. The random arena is 1 to 6 and the level is from 5 to
			// that arena's line count minus one.
			int arena = UnityEngine.Random.Range (1, 7);

			if (arena == 7) {
				arena = 6;

			}
			nextLevel = UnityEngine.Random.Range (5, allLevelCount [arena - 1]);


			PlayerPrefs.SetInt ("pCurrentLevel", nextLevel);
			PlayerPrefs.SetInt ("pArenaNum", arena);
			PlayerPrefs.SetInt ("pLeagueArenaNum", arena);
			PlayerPrefs.SetInt ("pNextLevel", nextLevel);
			PlayerPrefs.SetInt ("pLeagueNextLevel", nextLevel);

			coinRemove (100,5);
			Application.LoadLevel ("level_01");

		} else {
			disableSwipe ();
			shopPanel.SetActive (true);

		}
	} //end


	public void videoHelpDorost (){

		int videoHelpDorostCount = PlayerPrefs.GetInt ("pVideoDorostCount");
		videoHelpDorostCount++;
		PlayerPrefs.SetInt ("pVideoDorostCount", videoHelpDorostCount);


		// Runs from the reward listener after a completed ad. It targets the first letter of the
		// first unfound word; the inner loop runs once, and setting i to the count stops the
		// search.
		videoHelpButton.SetActive (false);
		videoHelpButton.GetComponent<videoHelpActive> ().touchselected = 1;

		int jLength;
		jLength = 0;

		for (int i = 0; i < javabState.Count; i++) {
			if (i != 0) {

				jLength += javabha [i-1].Length;
				print (jLength);
			}
			if (javabState [i] == 0) {
				for (int j = 0; j < 1; j++) {

					if (rahnamaJavab [jLength + j].GetComponent<horoof> ().touchSelected == 0) {

						GameObject clone = Instantiate (dorostPrefab, videoHelpButton.transform.position, Quaternion.identity);
						clone.GetComponent<instMover> ().jTarget = rahnamaJavab [jLength + j];

					}

				}

				i = javabState.Count;
			}
		}




	}


	public void rahnamaQalatHazf(){
		
		int rahnamaQalatHazfCount = PlayerPrefs.GetInt ("pQalatCount");
		rahnamaQalatHazfCount++;
		PlayerPrefs.SetInt ("pQalatCount", rahnamaQalatHazfCount);

		// The first filler tile is always targeted and each other one has a one-in-two chance,
		// since the draw is 0 to 3 and must exceed 1. Coins are taken and the button locked only
		// if at least one clone was spawned.
		if (currentCoin >= 25) {

			int qalatCount = 0;
			for (int i = 0; i < rahnamaJavabQalat.Count; i++) {

				if (i == 0){

					if (rahnamaJavabQalat [i].GetComponent<horoof> ().touchSelected == 0) {

						GameObject clone = Instantiate (qalatPrefab, qalatSource.transform.position, Quaternion.identity);
						clone.GetComponent<instMover> ().jTarget = rahnamaJavabQalat [i];
						qalatCount++;


					}

				}else{

					int ranRange1=UnityEngine.Random.RandomRange (0, 4);

					if (ranRange1 >1 && rahnamaJavabQalat [i].GetComponent<horoof> ().touchSelected == 0) {

						GameObject clone = Instantiate (qalatPrefab, qalatSource.transform.position, Quaternion.identity);
						clone.GetComponent<instMover> ().jTarget = rahnamaJavabQalat [i];
						qalatCount++;

					}
				}
			}

			if (qalatCount > 0) {

				coinRemove (25,1);
				grayObj (qalatButtonImage1);
				grayObj (qalatButtonImage2);
				disableObj (qalatButton);


			}

		}else{
			disableSwipe ();
			shopPanel.SetActive (true);

		
		}

	}

	/// <summary>
	/// Indexes fillers 0 to levelType - 1, so the grid needs at least that many filler tiles.
	/// </summary>
	public void rahnamaQalatStart(){

		for (int i = 0; i < levelType; i++) {
			if (rahnamaJavabQalat [i].GetComponent<horoof> ().harfDorost != 1) {

				rahnamaJavabQalat [i].GetComponent<SpriteRenderer> ().color = Color.red;

			}
		}
	}




	public void disAbleAllHelp(){

		oneDorostButton.GetComponent<Image> ().color = Color.gray;
		sumDorostButton.GetComponent<Image> ().color = Color.gray;
		qalatButton.GetComponent<Image> ().color = Color.gray;
		freeHelpButton.GetComponent<Image> ().color = Color.gray;
		refreshButton.GetComponent<Image> ().color = Color.gray;
		changLevelButton.GetComponent<Image> ().color = Color.gray;

		oneDorostButton.GetComponent<Button> ().enabled = false;
		sumDorostButton.GetComponent<Button> ().enabled = false;
		qalatButton.GetComponent<Button> ().enabled = false;
		freeHelpButton.GetComponent<Button> ().enabled = false;
		refreshButton.GetComponent<Button> ().enabled = false;
		changLevelButton.GetComponent<Button> ().enabled = false;
	}

	public void grayButton(int type){
		
		switch (type) {
		case 1:
			oneDorostButton.GetComponent<Image> ().color = Color.gray;
			break;
		case 2:
			sumDorostButton.GetComponent<Image> ().color = Color.gray;
			break;
		case 3:
			qalatButton.GetComponent<Image> ().color = Color.gray;
			break;
		}

	}

	public void grayObj(GameObject Obj){
		Obj.GetComponent<Image> ().color = Color.gray;
	}

	public void disableObj(GameObject Obj){
		Obj.GetComponent<Button> ().enabled = false;
	}

	public void disableSwipe(){
		victoryState = 1;
	}
	public void enableSwipe(){
		victoryState = 0;
	}




	public void activeVideoButton(){
		
		if (videoHelpButton) {
			videoHelpButton.GetComponent<videoHelpActive> ().touchselected = 0;
		}

	}
		

	/// <summary>
	/// Re-reads the balances before subtracting so that changes from other scripts are kept. Coins
	/// may go negative; score is clamped at zero and is left unchanged in league mode. Passing 0
	/// coins charges score only.
	/// </summary>
	public void coinRemove(int coinCount,int scoreCount){
		leagueType = PlayerPrefs.GetInt ("pLeagueType");

		score = PlayerPrefs.GetInt ("pscore");
		currentCoin = PlayerPrefs.GetInt ("pcurrentCoin");
		currentCoin = currentCoin - coinCount;
		PlayerPrefs.SetInt ("pcurrentCoin", currentCoin);

		if (gameType !=2 ) {
			score = score - scoreCount;
			if (score <= 0) {
				score = 0;
			}
			scoreText.SendMessage ("setCoinAndScore");
		}
		coinText.SendMessage ("setCoinAndScore");
		PlayerPrefs.SetInt ("pscore", score);

	}


	public void restartLev()
	{ //start



		// Reloads the level scene while nextLevel is within the arena's line count. Past it,
		// normal mode returns to the menu and challenge mode reloads the level scene.
		if (nextLevel <= allLevelCount [arenaNum-1]) {

			Application.LoadLevel ("level_01");

		} else if (gameType == 0) {

			Application.LoadLevel ("LevelManager");

		} else if (gameType == 1) {

			Application.LoadLevel ("level_01");

		}

	} //end

	public void sounderOffOn(int offOnStat){

		if (offOnStat==1) {

			PlayerPrefs.SetInt ("pSoundStat", 1);

		}

		if (offOnStat==2) {

			PlayerPrefs.SetInt ("pSoundStat", 2);

		}


	}


	public void levelLoaderScene(){
		
		SceneManager.LoadScene ("LevelManager");
	}

	public void bOtherGames(){
		Application.OpenURL ("https://cafebazaar.ir/developer/sampledev");
	}


	/// <summary>
	/// The challenge runs seven levels counted by pLevNumChalange. Below 7 the counter advances,
	/// the level is read from the stored '-'-separated list, which needs seven fields, and the
	/// counter also becomes the arena number.
	/// </summary>
	public void getChalangeLevel(){

		int challengeNextLevel = PlayerPrefs.GetInt ("pLevNumChalange");
		if (challengeNextLevel < 7) {
			
			PlayerPrefs.SetInt ("pScoreStat", 0);
			PlayerPrefs.SetInt ("pCoinStat", 0);
			challengeNextLevel++;
			PlayerPrefs.SetInt ("pLastUnlocChallangeLevel", challengeNextLevel);


			levelNumStr = PlayerPrefs.GetString("pLevelNumberChalange");
			levelCount = levelNumStr.Split ('-');
			for (int i = 0; i < 7; i++) {
				int lev = 0;
				Debug.Log (i+"   error1 = "+ levelCount [i]);
				int.TryParse (levelCount [i], out lev);
				levNumChalange [i] = lev;
				Debug.Log ("error2 = " + levelCount [i]+"  "+ challengeNextLevel);
			}



			// With counter n, the current level is list entry n - 1; the next entry is read only
			// when one more level remains.
			currentLevel = levNumChalange [challengeNextLevel-1];
			if (challengeNextLevel < 7) {
				nextLevel = levNumChalange [challengeNextLevel];
			}

			PlayerPrefs.SetInt ("pCurrentLevel", currentLevel);
			PlayerPrefs.SetInt ("pArenaNum", challengeNextLevel);
			PlayerPrefs.SetInt ("pLevNumChalange",challengeNextLevel);

		} else if (challengeNextLevel == 7) {

			// Finishing all seven pays 450 coins and score plus 15 of each help counter, locks the
			// next button and counts one more completed challenge for the achievement ladder.
			PlayerPrefs.SetInt ("pScoreStat", 1);
			PlayerPrefs.SetInt ("pCoinStat", 1);

			currentCoin=PlayerPrefs.GetInt ("pcurrentCoin");
			score=PlayerPrefs.GetInt ("pscore");

			freeHelpCount=PlayerPrefs.GetInt ("pFreeHelpCount");
			refreshHelpCount=PlayerPrefs.GetInt ("pRefreshHelpCount");

			currentCoin = currentCoin + 450;
			score = score +450;

			refreshHelpCount = refreshHelpCount + 15;
			freeHelpCount = freeHelpCount + 15;

			PlayerPrefs.SetInt ("pcurrentCoin", currentCoin);
			PlayerPrefs.SetInt ("pscore", score);

			PlayerPrefs.SetInt ("pFreeHelpCount", freeHelpCount);
			PlayerPrefs.SetInt ("pRefreshHelpCount", refreshHelpCount);


			PlayerPrefs.SetInt ("pChallangeEnd",1);


			bNextLevel.GetComponent<Image> ().color = Color.gray;
			bNextLevel.GetComponent<Button> ().enabled = false;


			print ("chalange End!");

			int challengWinCount = PlayerPrefs.GetInt ("pChalengEndCount");
			challengWinCount++;
			PlayerPrefs.SetInt ("pChalengEndCount", challengWinCount);

			achiveNotifCheker ();

			ChallengTypoGraph ();


		}






	}



	/// <summary>
	/// Called from Start before any ad request. The reward listener reveals a letter and resumes
	/// input only when the video was watched to the end; otherwise it shows an error message.
	/// </summary>
	public void videoIntial(){


		Tapsell.initialize ("YOUR_TAPSELL_APP_KEY");
		Debug.Log ("Tapsell Version: "+Tapsell.getVersion ());

		Tapsell.setDebugMode (false);
		Tapsell.setPermissionHandlerConfig (1);

		Tapsell.setRewardListener((TapsellAdFinishedResult result) => {
			if(result.completed) {
				videoHelpPanel.SetActive(false);
				videoHelpDorost();
				enableSwipe();

			} else {
				videoHelpMessage.GetComponent<Text>().text= "مشکلی پیش آمده! بعدا دوباره امتحان کنید.";
			}


		});


	}

	/// <summary>
	/// The play button is enabled only in the availability callback, so videoPlay can run only
	/// after an ad has arrived.
	/// </summary>
	public void reqVideo(){

		requestAd ("YOUR_REWARDED_ZONE_ID",true);

	}

	public void reqFullBanner(){
		print ("reqFullBanner");
		requestFullAd ("YOUR_INTERSTITIAL_ZONE_ID",true);

	}

	/// <summary>
	/// Shows the ad stored by requestAd; the result is reported to the listener set in videoIntial.
	/// </summary>
	public void videoPlay(){

		TapsellShowOptions showOptions=new TapsellShowOptions();
		showOptions.backDisabled = false;
		showOptions.immersiveMode = false;
		showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
		showOptions.showDialog = true;
		Tapsell.showAd (adt, showOptions);



	}

	public void fullBannerShow(){
		
		TapsellShowOptions showOptions=new TapsellShowOptions();
		showOptions.backDisabled = false;
		showOptions.immersiveMode = false;
		showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
		showOptions.showDialog = true;
		Tapsell.showAd (adtFull, showOptions);

	}



	private void requestAd(string zone, bool cached) {

		Tapsell.requestAd (zone, cached, (TapsellAd result) => {
			
			Debug.Log ("Action: onAdAvailable");
			adt=result;

			videoPlayButton.GetComponent<Button> ().enabled = true;
			videoPlayButton.GetComponent<Image> ().color = Color.white;


		}, 
			(string zoneId) => {
				Debug.Log ("No Ad Available");


			},
			(TapsellError error) => {
				Debug.Log(error.error);

			}, 
 			(string zoneId) => {
				Debug.Log ("No Network");

			}, 
			(TapsellAd result) => {
				Debug.Log ("Expiring");

			});
	}

	/// <summary>
	/// A full-screen ad is shown as soon as it arrives, and the win counter in winner is reset at
	/// that point. The other callbacks only log.
	/// </summary>
	private void requestFullAd(string zone, bool cached) {

		print("requestFullAd");

		Tapsell.requestAd (zone, cached, (TapsellAd result) => {

			Debug.Log ("Action: onAdAvailable");
			adtFull=result;
			fullBannerShow();
			PlayerPrefs.SetInt ("pLevelGo",0);

		}, 
			(string zoneId) => {
				Debug.Log ("No Ad Available");

			},
			(TapsellError error) => {
				Debug.Log(error.error);

			}, 
			(string zoneId) => {
				Debug.Log ("No Network");

			}, 
			(TapsellAd result) => {
				Debug.Log ("Expiring");

			});
	}



}
