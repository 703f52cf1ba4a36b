/*
 * Runs the league menu: countdown text, play and reward buttons, and the payout for a finished
 * league. Start reads the sound, coin and score prefs. For a logged-in player past 99 unlocked
 * levels it fetches the league record in the background, and the callback fills challengDates and
 * the league fields and mirrors them into PlayerPrefs. Update reads those fields each frame, so
 * the countdown stays idle until the callback sets currentLeague above 0. rewardGet turns rank,
 * score and the stored reward sizes into coins and helps and stores them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Backtory.Core.Public;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class timeManager : MonoBehaviour {


	//**********************************
	//************ TIMER ***************
	//**********************************
	public int seconds,minutes,hours,day,month,year;
	public System.DateTime iranTime;
	public GameObject timerText;
	public string strTime,strDate,toStrTime,toEndTime;
	public int nextLeague,nextLeagueState,lastLeague,currentLeagueState;
	public string currentLeagueLeaderboardId;
	/// <summary>
	/// Must hold at least three entries before getLeagueInfo's callback or Update index it: league
	/// start, league end and next league start.
	/// </summary>
	public List<string> challengStartDates,challengEndDates,challengDates;

	//**********************************
	//*********** LEAGUE VARS **********
	//**********************************
	public int currentLeague,leagueType,leagueState,rewardCoin,rewardHelp,leagueTime;
	public System.DateTime startLeagueTime, endLeagueTime;
	public System.TimeSpan startDeltaTime, endDeltaTime;
	public GameObject playLeagueButton,rewardButton;
	public int currentCoin,currentScore,playerRank,playerScore,freeHelpCount,refreshHelpCount;


	public GameObject soundOff,soundOn;
	public GameObject message1,message2,messagePanel,rCoinText,rScoreText,rRHText,rFHText;
	public GameObject leagueIcon,leagueIconTab;
	public int leagueLevel,startLegueaMin;

	public double timeCheker;

	//**********************************
	//******PREFABS AND ARRAYAS ********
	//**********************************
	public GameObject messagerText;
	public GameObject pop;
	public GameObject parenterLeagueReward;

	//**********************************
	//*********** START GAME ***********
	//**********************************
	void Start () {
		startLegueaMin = 99;

	
		leagueLevel = PlayerPrefs.GetInt("pLeagueLevel");


		if(soundOff){

			// A value of 3 shows the off icon and 4 shows the on icon; any other value leaves both
			// as authored.
			if(PlayerPrefs.GetInt("pSoundStat") == 3){
				soundOff.SetActive(true);
				soundOn.SetActive(false);
			}

			if(PlayerPrefs.GetInt("pSoundStat") == 4){
				soundOff.SetActive(false);
				soundOn.SetActive(true);
			}
		}

		currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
		currentScore = PlayerPrefs.GetInt("pscore");


		// The fetch happens only here, so league data refreshes on each scene load that passes
		// this gate.
		if(PlayerPrefs.GetInt("pTotalLevelOnlocked")>99 && PlayerPrefs.GetInt("isBacktoryLogin") == 1){
			getLeagueInfo();
		}
	}

	//**********************************
	//*********** UPDATE ***************
	//**********************************
	void Update() {

		// The button shows for ranks up to 7 once the league has ended (state 2), until rewardGet
		// sets pRewardGet to 1.
		if(playerRank <= 7 && leagueState == 2 && PlayerPrefs.GetInt("pRewardGet") == 0){
			rewardButton.SetActive(true);
			Debug.Log(playerRank);
			rewardButton.GetComponent<Button>().enabled = true;
			rewardButton.GetComponent<Image>().color = Color.green;

		}

			if(PlayerPrefs.GetInt("pTotalLevelOnlocked")>99){
				if(currentLeague > 0){

					if(leagueState == 1){
						// State 1 counts toward the league end; every other state counts toward a
						// start date.
						timeCheker = endDeltaTime.TotalHours;
					}else{
						timeCheker = startDeltaTime.TotalHours;
					}

					// Runs only while the last computed delta is at most one hour. Deltas start at
					// zero, so the first frame after data arrives always computes. A 5-hour delta
					// then makes later frames skip this block, which leaves the text as first
					// written.
					if(timeCheker <=1){
						if(leagueState != 3){
						// UTC shifted by 270 minutes, which is 4 hours 30; state 3 keeps the last
						// value.
						iranTime = System.DateTime.UtcNow.AddMinutes(270);
						seconds = iranTime.Second;
						minutes = iranTime.Minute;
						hours	= iranTime.Hour;
						day = iranTime.Day;
						month = iranTime.Month;
						year = iranTime.Year;
						}



						if(leagueState==0){
							// Convert.ToDateTime parses with the current culture and throws
							// FormatException on text it cannot read. The result is compared to
							// the shifted clock with no zone conversion.
							startLeagueTime = Convert.ToDateTime(challengDates[0]);
							startDeltaTime = startLeagueTime - iranTime;
						}else if(leagueState==1){
							endLeagueTime = Convert.ToDateTime(challengDates[1]);
							endDeltaTime = endLeagueTime - iranTime;
						}

						else if(leagueState==2){
							startLeagueTime = Convert.ToDateTime(challengDates[2]);
							startDeltaTime = startLeagueTime - iranTime;
						}




						if(leagueState==0){
							if(playLeagueButton){
								playLeagueButton.GetComponent<Button>().enabled = false;
								playLeagueButton.GetComponent<Image>().color = Color.gray;
							}
							// The largest unit wins, with truncation. 1:30 left prints 1 hour and
							// 0:45 prints 45 minutes. 0:01:30 has a Minutes part of 1, which fails
							// the > 1 test, so it prints 90 seconds.
							if(startDeltaTime.TotalHours>1){
								strTime = (int)startDeltaTime.TotalHours + " ساعت تا لیگ بعدی";
							}else if(startDeltaTime.Minutes>1){
								int  minute = (int)startDeltaTime.TotalMinutes;
								strTime = minute + " دقیقه تا لیگ بعدی";
							}else{
								int seconds = (int)startDeltaTime.TotalSeconds;
								strTime =seconds +" ثانیه تا لیگ بعدی";
								// At zero or below the scene reloads, which rebuilds this
								// component and runs Start and its fetch again.
								if(startDeltaTime.TotalSeconds <=0){
									SceneManager.LoadScene("LevelManager");
								}
							}
						}

						if(leagueState==1){
							if(playLeagueButton){
								playLeagueButton.GetComponent<Button>().enabled = true;
								playLeagueButton.GetComponent<Image>().color = Color.white;
								// While a league runs and a play button is assigned, the claim
								// flag is cleared every frame, so the reward for this league can
								// be taken once after it ends.
								PlayerPrefs.SetInt("pRewardGet",0);
							}
							if(endDeltaTime.TotalHours>1){
								strTime = (int)endDeltaTime.TotalHours + " ساعت تا اتمام لیگ";
							}else if(endDeltaTime.Minutes>1){
								int  minute = (int)endDeltaTime.TotalMinutes;
								strTime = minute + " دقیقه تا اتمام لیگ";
							}else{
								int seconds = (int)endDeltaTime.TotalSeconds;
								strTime =seconds +" ثانیه تا اتمام لیگ";
								if(endDeltaTime.TotalSeconds <=0){
									SceneManager.LoadScene("LevelManager");
								}
							}
						}


						if(leagueState==2){
							if(playLeagueButton){
								playLeagueButton.GetComponent<Button>().enabled = false;
								playLeagueButton.GetComponent<Image>().color = Color.gray;
							}
							if(startDeltaTime.TotalHours>1){
								strTime = (int)startDeltaTime.TotalHours + " ساعت تا لیگ بعدی";
							}else if(startDeltaTime.Minutes>1){
								int  minute = (int)startDeltaTime.TotalMinutes;
								strTime = minute + " دقیقه تا لیگ بعدی";
							}else{
								int seconds = (int)startDeltaTime.TotalSeconds;
								strTime =seconds +" ثانیه تا لیگ بعدی";
								if(startDeltaTime.TotalSeconds <=0){
									SceneManager.LoadScene("LevelManager");
								}
							}
						}

						if(leagueState==3){
							strTime ="لیگ غیر فعال است.";
						}


						if(timerText){
							timerText.GetComponent<Text>().enabled = true;
							timerText.GetComponent<Text>().text = strTime;
						}
						// D1 and D2 pad to one and two digits, so 1 day 2:03:04 becomes " 1 : 02 :
						// 03 : 04 ".
						toStrTime = string.Format(" {0:D1} : {1:D2} : {2:D2} : {3:D2} ",
							startDeltaTime.Days, 
							startDeltaTime.Hours, 
							startDeltaTime.Minutes, 
							startDeltaTime.Seconds);

						toEndTime = string.Format(" {0:D1} : {1:D2} : {2:D2} : {3:D2} ",
							endDeltaTime.Days, 
							endDeltaTime.Hours, 
							endDeltaTime.Minutes, 
							endDeltaTime.Seconds);

					}


					if(leagueState != 3){
						leagueIcon.GetComponent<Button>().enabled = true;
						leagueIcon.GetComponent<Image>().color = Color.white;
						leagueIconTab.GetComponent<Image>().color = Color.white;
					}
				}
			}else{
				if(leagueState != 3){
					if(currentLeague > 0){
						leagueIcon.GetComponent<Button>().enabled = true;
						leagueIcon.GetComponent<Image>().color = Color.white;
						leagueIconTab.GetComponent<Image>().color = Color.white;}
				}
			}
		}

	//**********************************
	//******GET BLACK BOX INFO**********
	//**********************************
	public void getLeagueInfo(){
		// The query is asynchronous and the callback runs later; on failure nothing is updated or
		// stored.
		BacktoryQuery query = new BacktoryQuery("tb_league_onehelp");
		query.GetInBackground("5b18e04f62ebdb0001f13ac9", delegate (IBacktoryResponse<BacktoryObject> response) {
			if (response.Successful) {

				BacktoryObject result = response.Body;
				challengDates[0]=result.Get<string>("league_start");
				challengDates[1]=result.Get<string>("league_end");
				challengDates[2]=result.Get<string>("nextleague_start");
				currentLeague=result.Get<int>("league_count");
				leagueState=result.Get<int>("league_state");
				leagueType=result.Get<int>("league_type");
				rewardCoin=result.Get<int>("reward_coin");
				rewardHelp=result.Get<int>("reward_help");
				leagueTime=result.Get<int>("league_time");

				PlayerPrefs.SetInt("pCurrentLeague",currentLeague);
				PlayerPrefs.SetInt("pLeagueState",leagueState);
				PlayerPrefs.SetInt("pLeagueType",leagueType);
				PlayerPrefs.SetInt("pRewardCoin",rewardCoin);
				PlayerPrefs.SetInt("pRewardHelp",rewardHelp);
				PlayerPrefs.SetInt("pLeagueTime",leagueTime);
				PlayerPrefs.Save();
				if(leagueState ==2){
					PlayerPrefs.SetInt("pStartLeagu",0);
					PlayerPrefs.Save();
				}
			}
		});
	}

	//**********************************
	//******LEAGUE CHALLENGE************
	//**********************************
	public void leagueLevels(){
		// Copies the league's next level and arena into the keys used for the current level, marks
		// the game type as 2 and loads the level scene.
		int arenaNum = PlayerPrefs.GetInt("pLeagueArenaNum");
		int currentLevel = PlayerPrefs.GetInt("pLeagueNextLevel");
		PlayerPrefs.SetInt("pCurrentLevel",currentLevel);
		PlayerPrefs.SetInt("pArenaNum",arenaNum);
		PlayerPrefs.SetInt(" pGameType",2);
		SceneManager.LoadScene("level_01");
	}
	public void setInversTime(){
	}
		public void rewardGet(){
// The popup is parented under parenterLeagueReward and destroyed after 3 seconds.
GameObject p = Instantiate(pop, parenterLeagueReward.transform.position,Quaternion.identity);	
		
		p.transform.SetParent(parenterLeagueReward.transform);
		Destroy(p,3);
		currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
		currentScore = PlayerPrefs.GetInt("pscore");
		freeHelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
		refreshHelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");
		leagueLevel = PlayerPrefs.GetInt("pLeagueLevel");
		rewardCoin = PlayerPrefs.GetInt("pRewardCoin");
		rewardHelp = PlayerPrefs.GetInt("pRewardHelp");

		// Integer math that divides before it multiplies. rewardCoin 100, rank 1 and score 10 give
		// 100/5 = 20, times 10 = 200 coins, and the same amount is added to score.
		int rewardThisGame = (rewardCoin/(playerRank+4))*playerScore;
		// With rewardHelp 5, rank 1 and score 100, (5-2)*100 = 300, so 300/200 = 1 free help and
		// 300/125 = 2 refresh helps. A rewardHelp of 0 throws DivideByZeroException, and when
		// rank+1 reaches rewardHelp the result is zero or less.
		int rHelpThisGameFree = (rewardHelp-(playerRank+1))*playerScore/(rewardHelp*40);
		int rHelpThisGameRefresh = (rewardHelp-(playerRank+1))*playerScore/(rewardHelp*25);

		currentCoin+=rewardThisGame;
		currentScore+=rewardThisGame;
		freeHelpCount += rHelpThisGameFree;
		refreshHelpCount += rHelpThisGameRefresh;



		rCoinText.GetComponent<Text>().text = rewardThisGame.ToString();
		rScoreText.GetComponent<Text>().text = rewardThisGame.ToString();
		rFHText.GetComponent<Text>().text = rHelpThisGameFree.ToString();
		rRHText.GetComponent<Text>().text = rHelpThisGameRefresh.ToString();



		PlayerPrefs.SetInt("pcurrentCoin",currentCoin);
		PlayerPrefs.SetInt("pscore",currentScore);
		PlayerPrefs.SetInt("pFreeHelpCount",freeHelpCount);
		PlayerPrefs.SetInt("pRefreshHelpCount",refreshHelpCount);
		// Setting this to 1 keeps Update from showing the button again until a running league
		// clears it.
		PlayerPrefs.SetInt("pRewardGet",1);

		messagePanel.SetActive(true);
		rewardButton.SetActive(false);

		// Ranks 1 to 4 each increment their own counter; ranks 5 to 7 share pFiveInLeague.
		if(playerRank == 1){
			int firstPlace = PlayerPrefs.GetInt("pFirstInLeague");
			firstPlace++;
				PlayerPrefs.SetInt("pFirstInLeague",firstPlace);

		}

		if(playerRank == 2){
			int secondPlace = PlayerPrefs.GetInt("pSecondInLeague");
			secondPlace++;
				PlayerPrefs.SetInt("pSecondInLeague",secondPlace);

		}
		if(playerRank == 3){
			int thirdPlace = PlayerPrefs.GetInt("pThirdInLeague");
			thirdPlace++;
				PlayerPrefs.SetInt("pThirdInLeague",thirdPlace);
		}
		if(playerRank == 4){
			int fourthPlace = PlayerPrefs.GetInt("pFourInLeague");
			fourthPlace++;
				PlayerPrefs.SetInt("pFourInLeague",fourthPlace);
		}

		if(playerRank >=5 && playerRank <= 7){
			int fiveSevenPlace = PlayerPrefs.GetInt("pFiveInLeague");
			fiveSevenPlace++;
				PlayerPrefs.SetInt("pFiveInLeague",fiveSevenPlace);
		}

	}

	/// <summary>
	/// Only 1 and 2 are stored; any other argument leaves pSoundStat unchanged.
	/// </summary>
	public void sounderOffOn(int offOnStat){
		if(offOnStat==1){
			PlayerPrefs.SetInt("pSoundStat",1);
		}

		if(offOnStat==2){
			PlayerPrefs.SetInt("pSoundStat",2);
		}
	}

}
