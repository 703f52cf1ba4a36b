/*
 * Runs the online side of the game's menu scene: registration and login, gift-code redemption,
 * leaderboards, the timed league, server messages, and cloud save and restore of progress. Most
 * progress lives in PlayerPrefs under keys with a "p" prefix. The network coroutines write those
 * keys, and the UI methods read them back into Text components. A login stores the returned User
 * as JSON in playerInfo.dat, Start reloads it in later sessions, and player.isLogin gates the
 * calls that need an account. Progress is synced by packing counters into dash-joined strings in
 * onSendUserData and unpacking them by position in startGetData, so both must keep the same field
 * order. League data flows from getLeagueInfo into timeManag, and the league rank flows from
 * getRankPlayer into chekReward and rewardGet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace LorbeTo{
/// <summary>
/// UI references and league values are assigned in the Inspector. The other public fields are
/// shared state between coroutines and UI methods: getRankPlayer writes currentRank and
/// currentScore, and rewardGet reads them.
/// </summary>
public class LorbeTo : MonoBehaviour{
	
    /// <summary>
    /// Sum of the unlocked-level counters for arenas A1 to A6, recomputed by proccesUserLevel from
    /// OnEnable. Start skips the account load and the message fetch when it is below 2, and skips
    /// league info when it is below 75.
    /// </summary>
    public int totalLevelOnlocked;
	public GameObject profilePanel;
	public GameObject leaguePanel;
	public GameObject leaderBoardPanel;

	public GameObject registerPanel;
	public GameObject loginPanel;

	public GameObject registerErrorPanel;
	public Text registerErrorText;
	public GameObject loginErrorPanel;
	public Text loginErrorText;

	public InputField mobileNumber;
	public InputField emailInput;
	public InputField usernameInput;
	public InputField passwordInput;
	public InputField confirmPasswordInput;
	public InputField logeUsernameInput;
	public InputField LogePasswordInput;

	public InputField oldPassInput;
	public InputField newPassInput;
	public InputField confirmNewPassInput;
	public InputField forgetUsernameInput;


	/// <summary>
	/// timeManag fills these from UTC shifted by 270 minutes. strTime is the countdown label text,
	/// and toStrTime and toEndTime hold the start and end deltas formatted as days : hh : mm : ss.
	/// </summary>
	[Header ("TimeManagerParametrs")]
	public int seconds;
	public int minutes;
	public int hours;
	public int day;
	public int month;
	public int year;
	public DateTime iranTime;
	public GameObject timerText;
	public string strTime;
	public string strDate ;
	public string toStrTime;
	public string toEndTime;

	/// <summary>
	/// League values copied from getLeagueInfo. leagueState steers timeManag: 1 counts down to
	/// challengDates[1] with the play button enabled; 0 and 2 count down to a start date with it
	/// disabled; 3 shows the inactive text.
	/// </summary>
	public int currentLeague;
	public int lastLeague;
	public int leagueType;
	public int leagueState;
	public int rewardCoin;
	public int rewardHelp;
	public int leagueTime;
	public DateTime startLeagueTime;
	public DateTime endLeagueTime;
	public TimeSpan startDeltaTime;
	public TimeSpan endDeltaTime;
	/// <summary>
	/// Hours left on the delta that matters for the current state. timeManag refreshes clocks and
	/// labels only while this is at most 1. On the first call both TimeSpans are still zero, so
	/// that call always refreshes.
	/// </summary>
	public double timeCheker;

	public GameObject playLeagueButton;
	public GameObject rewardButton;

	/// <summary>
	/// Needs at least three entries before getLeagueInfo writes index 0 (league start), 1 (league
	/// end) and 2 (next league start). timeManag parses each one with Convert.ToDateTime.
	/// </summary>
	public List<string> challengDates;

	public GameObject leagueIcon;
	public GameObject leagueIconTab;

	public GameObject messageBox;
	public GameObject messageTextObject;
	public string messageLink;

	/// <summary>
	/// messageNumber is the latest number from the server. lastMessageNumber mirrors
	/// pmessageNumber, so a message appears only when the server number is higher than the stored
	/// one.
	/// </summary>
	public int messageNumber;
	public int lastMessageNumber;
	public int messageType;

	public GameObject startCanvas;
	public GameObject errorText2;
	public GameObject messagePanel;
	public GameObject rewardmessagePanel;
	public GameObject messageText;

	public int startLeague;
	public List<int> levelCount;
	public GameObject escObj;

	/// <summary>
	/// Written by getRankPlayer from the league table and read by chekReward and by the reward
	/// formulas in rewardGet.
	/// </summary>
	public int currentRank;
	public int currentScore;

	public GameObject pfRankItem;
	public GameObject prefabRank;
	public GameObject pfLeagueRankItem;
	public GameObject content;
	public GameObject content2;
	public GameObject content3;
	public GameObject contentLeage;
	public GameObject contentParent;

	public GameObject pop;
	public GameObject parenterLeagueReward;
	public int currentCoin;
	public int freeHelpCount;
	public int refreshHelpCount;
	public int leagueLevel;

	public GameObject rCoinText;
	public GameObject rScoreText;
	public GameObject rRHText;
	public GameObject rFHText;

	public InputField giftInput;
	public GameObject giftText;
	/// <summary>
	/// Redeemed gift indexes as a dash-terminated string such as "3-7-", mirrored in
	/// pGiftIndexList. getGift relies on the trailing dash when it splits the list.
	/// </summary>
	public string giftIndexList;
	/// <summary>
	/// Decides what loginUser does after a successful login: 2 downloads the cloud save, 1 and 3
	/// upload local progress. onLogin and onLogin2 set it.
	/// </summary>
	public int loginType;

	/// <summary>
	/// Base address; every request below appends a PHP endpoint name to it.
	/// </summary>
	public static string URL = "https://game-server.example/mahrokh/";


	/// <summary>
	/// Targets filled by profileTexter. Only the first three league placement counts have their own
	/// label; the fourth and fifth are included only in the total.
	/// </summary>
	[Header ("profile Parametrs")]
	public GameObject coinText;
	public GameObject scoreText;
	public GameObject rHelpText;
	public GameObject fHelpText;
	public GameObject seasonOnlock;
	public GameObject chalengEnd;
	public GameObject totalLevelText;
	public GameObject topLeagueText;
	public GameObject topLeagueFText;
	public GameObject topLeagueSText;
	public GameObject topLeagueTText;
	public GameObject userIdText;
	public GameObject userLevelText;

	/// <summary>
	/// Reply of getMessage parsed with JsonUtility. messageNum decides whether the message is new,
	/// and mLink is kept for bUpdate.
	/// </summary>
	[System.Serializable]
	public class MessageResponse{
		public string message;
		public string mLink;
		public int messageNum;
		public int messageType;
		public bool success;
		public string error;
	}
	/// <summary>
	/// Reply of loadPlayerData.php. The four data strings are dash-separated counters in the order
	/// onSendUserData writes them. A non-empty message makes getUserData skip applying the data.
	/// </summary>
	[System.Serializable]
	public class UserSaveDataReq{
		public string mainData;
		public string levelData;
		public string coinData;
		public string giftIndexList;
		public string otherData;
		public string achivFullList;
		public string message;
		public bool success;
		public UserSaveDataReq (string mainData1, string levelData1, string coinData1, string otherData1, string giftIndexList1,string achivFullList1, string message1, bool success1){
			mainData = mainData1;
			levelData = levelData1;
			coinData = coinData1;
			otherData = otherData1;
			giftIndexList = giftIndexList1;
			achivFullList = achivFullList1;
			message = message1;
			success = success1;
		}
	}

	/// <summary>
	/// Account record returned by login and persisted in playerInfo.dat. isLogin is set locally
	/// after a successful login and cleared by onLogOut, and many methods check it before doing
	/// network work.
	/// </summary>
	[System.Serializable]
	public class User{
		public string name;
		public string userName;
		public string email;
		public string phoneNumber;
		public bool isGuest;
		public string message;
		public bool success;
		public bool isLogin;

		public User (string name1, string userName1, string email1,string phoneNumber1, bool isGuest1, bool success1, string message1, bool isLogin1){
			name = name1;
			userName = userName1;
			email = email1;
			phoneNumber = phoneNumber1;
			isGuest = isGuest1;
			message = message1;
			success = success1;
			isLogin = isLogin1;
		}
	}

	/// <summary>
	/// Minimal reply used by registration, leaderboard submission and the cloud save. It counts as
	/// a success only when success is true and error is empty.
	/// </summary>
	[System.Serializable]
	public class UserReport{
		public bool success;
		public string error;
	}

	/// <summary>
	/// One leaderboard row. The constructor takes rank before score, the reverse of the field
	/// order.
	/// </summary>
	[System.Serializable]
	public class TopPlayers{
		public string userName;
		public int score;
		public int rank;

		public TopPlayers (string newUserName, int newRank, int newScore){
			userName = newUserName;
			score = newScore;
			rank = newRank;
		}
	}
	/// <summary>
	/// Current account. loadPlayer replaces it from disk and savePlayer writes it. Its isLogin flag
	/// gates Start's online calls and several coroutines.
	/// </summary>
	public User player;
	/// <summary>
	/// Recreated at the start of each getTopPlayers or getRankPlayer run, so it holds the rows of
	/// whichever request started last.
	/// </summary>
	public List<TopPlayers> playersList;

    /// <summary>
    /// Shared request form. Each coroutine builds a new one and passes it to WWW before yielding,
    /// so a later overwrite by another coroutine does not affect a request already sent.
    /// </summary>
    WWWForm form;

	/// <summary>
	/// Redeems a code only when logged in. A giftIndex of 0 means the server knows no such code,
	/// and a giftCount of 0 means the code is used up; each case shows a fixed notice. Otherwise
	/// the index is checked against the stored list, and a new index is appended and its rewards
	/// are added to the stored counters.
	/// </summary>
	IEnumerator getGift(string giftCode)
	{
		if (player.isLogin)
		{
			form = new WWWForm ();
			form.AddField ("giftCode", giftCode);
			WWW w = new WWW (URL + "getGift.php", form);
			yield return w;
			if (string.IsNullOrEmpty (w.error)) {
				GiftResponse response = JsonUtility.FromJson<GiftResponse> (w.text);
				if (response.success) {
					if (response.error != string.Empty) {
						Debug.Log (response.error);
					} else {
						int giftIndex = response.giftIndex;
						int giftCount = response.giftCount;
						if (giftIndex != 0)
						{
						    if (giftCount != 0)
						    {
                                // Reads the persisted list, so codes redeemed in earlier sessions
                                // or restored by startGetData count as used.
                                giftIndexList = PlayerPrefs.GetString("pGiftIndexList");

                                if(giftIndexList.Length !=0)
                                {
                                    // Splitting "3-7-" gives ["3", "7", ""]. The trailing empty
                                    // piece is why the loop stops at Length - 1.
                                    var list = giftIndexList.Split('-');

                                    // Counts stored entries that differ from giftIndex. If every
                                    // entry differs, the count equals Length - 1 and the code is
                                    // new. Example: list "3-7-" with index 7 gives gCount 1
                                    // against 2, so the code is rejected.
                                    Int32 gCount = 0;

                                    for (Int32 i = 0; i < list.Length - 1; i++)
                                    {
                                        Int32 curNum = 0;
                                        // An unparsable entry becomes 0. It can never match,
                                        // because a giftIndex of 0 never reaches this loop.
                                        Int32.TryParse(list[i], out curNum);

                                        if(curNum != giftIndex)
                                        {
                                            gCount++;
                                        }

                                        Debug.Log("i = " + i + "   gCount = " + gCount + "   curNum = " + curNum + "   giftIndex =" + giftIndex);  
                                    }

                                    if(gCount ==( list.Length -1))
                                    {
                                        var message = response.message;

                                        // Appending with a trailing dash keeps the format that the
                                        // split above expects.
                                        giftIndexList += giftIndex + "-";
                                        PlayerPrefs.SetString("pGiftIndexList", giftIndexList);
                                        Debug.Log(giftIndexList);

                                        var coin = response.coin;
                                        var rhelp = response.rhelp;
                                        var fhelp = response.fhelp;
						                

						                // Rewards are added to the stored totals, so profileTexter
						                // and onSendUserData see them the next time they read
						                // PlayerPrefs.
						                int tempcoin = PlayerPrefs.GetInt ("pcurrentCoin");
						                int tempfhelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
						                int temprhelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");
						                
						                tempcoin += coin;
						                tempfhelpCount += fhelp;
						                temprhelpCount += rhelp;

						                PlayerPrefs.SetInt ("pcurrentCoin", tempcoin);
						                PlayerPrefs.SetInt("pFreeHelpCount", tempfhelpCount);
						                PlayerPrefs.SetInt("pRefreshHelpCount", temprhelpCount);

						               
						                
						                giftText.SetActive(true);

						                // With coins, the label shows the coin and free-help
						                // amounts; the refresh-help amount is credited but not
						                // shown. Without coins, it shows the server's message.
						                if (coin > 0)
                                            giftText.GetComponent<Text>().text = coin + " سکه - " + fhelp + " آیتم رایگان ";
                                        else
                                            giftText.GetComponent<Text>().text = message;


                                        Debug.Log ("OK" + message + "  Code: " + coin + "  rhelp: " + rhelp + "  fhelp: " + fhelp);
                                    }
                                    else
                                    {
                                        // At least one stored entry matched giftIndex, so nothing
                                        // is credited.
                                        giftText.SetActive(true);
						                giftText.GetComponent<Text>().text = "این کد هدیه قبلا استفاده شده";
                                        Debug.Log(giftIndexList + " and " + list.Length);
                                    }
                                }
                                else
                                {
                                    // An empty stored list means no code was redeemed before, so
                                    // the index is accepted without a check and credited in the
                                    // same way as the branch above.
                                    var message = response.message;

                                    giftIndexList += giftIndex + "-";
                                    PlayerPrefs.SetString("pGiftIndexList", giftIndexList);
                                    Debug.Log(giftIndexList);

                                    var coin = response.coin;
                                    var rhelp = response.rhelp;
                                    var fhelp = response.fhelp;


                                    int tempcoin = PlayerPrefs.GetInt("pcurrentCoin");
                                    int tempfhelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
                                    int temprhelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");

                                    tempcoin += coin;
                                    tempfhelpCount += fhelp;
                                    temprhelpCount += rhelp;

                                    PlayerPrefs.SetInt("pcurrentCoin", tempcoin);
                                    PlayerPrefs.SetInt("pFreeHelpCount", tempfhelpCount);
                                    PlayerPrefs.SetInt("pRefreshHelpCount", temprhelpCount);



                                    giftText.SetActive(true);

                                    if (coin > 0)
                                        giftText.GetComponent<Text>().text = coin + " سکه - " + fhelp + " آیتم رایگان ";
                                    else
                                        giftText.GetComponent<Text>().text = message;


                                    Debug.Log("OK" + message + "  Code: " + coin + "  rhelp: " + rhelp + "  fhelp: " + fhelp);
                                }
						        
						    }
						    else
						    {
						        // A known code whose remaining count is zero; nothing is stored or
						        // credited.
						        giftText.SetActive(true);
						        giftText.GetComponent<Text>().text = "این کد هدیه تمام شده";
						        Debug.Log(giftIndexList);
						    }
						    
						}
						else
						{
						    // A giftIndex of 0 means an unknown code. The stored list is left
						    // unchanged.
						    giftText.SetActive(true);
						    giftText.GetComponent<Text>().text = "این کد هدیه وجود ندارد";
						    Debug.Log(giftIndexList); 
						}

						Debug.Log ("successful.");
						Debug.Log (w.text);
					}
				} else {
					Debug.Log ("An error occured");
				}

			}
		}
		
	}


    /// <summary>
    /// Button entry point; redeems whatever text is in the gift input.
    /// </summary>
    public void onGetGift()
    {
        StartCoroutine(getGift(giftInput.text));
    }

    /// <summary>
    /// Unity calls this before Start and again on each re-enable, so totalLevelOnlocked and
    /// pUserLevel are fresh whenever the menu shows.
    /// </summary>
    void OnEnable()
    {
        proccesUserLevel();
    }


    //************************************

    void Start()
	{
	    // Restores the last shown message number, so getMessage only displays newer messages. With
	    // fewer than 2 unlocked levels, the saved account is not loaded and player keeps its
	    // Inspector value.
	    lastMessageNumber = PlayerPrefs.GetInt("pmessageNumber");

	    if (totalLevelOnlocked > 1)
	    {
            loadPlayer();
            onGetMessage();
        }

        // Logged-in players upload their local counters and get the league icon enabled. They
        // fetch league info once 75 levels are unlocked. Everyone else sees errorText2.
        if (player.isLogin)
		{
		    Debug.Log(player.userName);
		    onSendUserData();
	       
            leagueIcon.GetComponent<Button>().enabled = true;
            leagueIcon.GetComponent<Image>().color = Color.white;
            leagueIconTab.GetComponent<Image>().color = Color.white;

            // Same 75-level threshold that leagueChekerFunc applies to pTotalLevel.
            if (totalLevelOnlocked > 74)
                onGetLeagueInfo();
        }
		else
		{
			Debug.Log (player.isLogin + "Login");
            errorText2.SetActive(true);
		}
    }
    //************************************
    public void proccesUserLevel()
    {
        // Derives the user level from stored counters: league placements plus finished challenges
        // plus achievements. Example: placements 1, 0, 2, 0, 1, three finished challenges and
        // achievement list "a-b-" give 4 + 3 + 2 = 9.
        var fsCount = PlayerPrefs.GetInt("pFirstInLeague");
        var ssCount = PlayerPrefs.GetInt("pSecondInLeague");
        var tsCount = PlayerPrefs.GetInt("pThirdInLeague");
        var fmCount = PlayerPrefs.GetInt("pFourInLeague");
        var ftCount = PlayerPrefs.GetInt("pFiveInLeague");
        var ceCount = PlayerPrefs.GetInt("pChalengEndCount");

        var sumTopLeague = fsCount + ssCount + tsCount + fmCount + ftCount;

        string achiveString = PlayerPrefs.GetString("pAchiveList");
        // An empty list splits into one empty piece, giving a count of 0. A dash-terminated list
        // of n items gives n.
        var achiveArray = achiveString.Split('-');
        int achiveCount = achiveArray.Length - 1;

        var userLevelCount = sumTopLeague + ceCount + achiveCount;

        PlayerPrefs.SetInt("pUserLevel", userLevelCount);

        // Sums arenas A1 to A6 into pTotalLevel, which feeds the 75-level league gate and the
        // level leaderboard.
        totalLevelOnlocked = PlayerPrefs.GetInt("plastLevelOnlockedA1");
        totalLevelOnlocked += PlayerPrefs.GetInt("plastLevelOnlockedA2");
        totalLevelOnlocked += PlayerPrefs.GetInt("plastLevelOnlockedA3");
        totalLevelOnlocked += PlayerPrefs.GetInt("plastLevelOnlockedA4");
        totalLevelOnlocked += PlayerPrefs.GetInt("plastLevelOnlockedA5");
        totalLevelOnlocked += PlayerPrefs.GetInt("plastLevelOnlockedA6");

        PlayerPrefs.SetInt("pTotalLevel", totalLevelOnlocked);
        
    }


    //profile texts
    public void profileTexter()
    {
        // Fills the profile labels from PlayerPrefs only when logged in; otherwise every label
        // keeps its previous text.
        if (player.isLogin)
        {
            userIdText.GetComponent<Text>().text = player.userName;
            int score = PlayerPrefs.GetInt("pscore");
            int coin = PlayerPrefs.GetInt("pcurrentCoin");
            int freehelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
            int refreshhelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");

            coinText.GetComponent<Text>().text = coin.ToString();
            scoreText.GetComponent<Text>().text = score.ToString();
            rHelpText.GetComponent<Text>().text = refreshhelpCount.ToString();
            fHelpText.GetComponent<Text>().text = freehelpCount.ToString();

            int lastOnlockedA1 = PlayerPrefs.GetInt("plastLevelOnlockedA1");
            int lastOnlockedA2 = PlayerPrefs.GetInt("plastLevelOnlockedA2");
            int lastOnlockedA3 = PlayerPrefs.GetInt("plastLevelOnlockedA3");
            int lastOnlockedA4 = PlayerPrefs.GetInt("plastLevelOnlockedA4");
            int lastOnlockedA5 = PlayerPrefs.GetInt("plastLevelOnlockedA5");
            int lastOnlockedA6 = PlayerPrefs.GetInt("plastLevelOnlockedA6");
            int lastOnlockedAll = lastOnlockedA1 + lastOnlockedA2 + lastOnlockedA3 + lastOnlockedA4 + lastOnlockedA5 + lastOnlockedA6;

            // Shows the highest arena with at least one unlocked level, checking from 6 downward.
            // Arena 1 is the fallback even when nothing is unlocked. Example: A1 = 40, A2 = 12 and
            // A3 to A6 = 0 show 2.
            if (lastOnlockedA6 >= 1)
            {
                seasonOnlock.GetComponent<Text>().text = "6";
            }
            else if (lastOnlockedA5 >= 1)
            {
                seasonOnlock.GetComponent<Text>().text = "5";
            }
            else if (lastOnlockedA4 >= 1)
            {
                seasonOnlock.GetComponent<Text>().text = "4";
            }
            else if (lastOnlockedA3 >= 1)
            {
                seasonOnlock.GetComponent<Text>().text = "3";
            }
            else if (lastOnlockedA2 >= 1)
            {
                seasonOnlock.GetComponent<Text>().text = "2";
            }
            else 
            {
                seasonOnlock.GetComponent<Text>().text = "1";
            }

            totalLevelText.GetComponent<Text>().text = lastOnlockedAll.ToString();

            var fsCount = PlayerPrefs.GetInt("pFirstInLeague");
            var ssCount = PlayerPrefs.GetInt("pSecondInLeague");
            var tsCount = PlayerPrefs.GetInt("pThirdInLeague");
            var fmCount = PlayerPrefs.GetInt("pFourInLeague");
            var ftCount = PlayerPrefs.GetInt("pFiveInLeague");
            var ceCount = PlayerPrefs.GetInt("pChalengEndCount");

            string achiveString = PlayerPrefs.GetString("pAchiveList");
            var achiveArray = achiveString.Split('-');
            int achiveCount = achiveArray.Length - 1;

            // Same formula that proccesUserLevel stores in pUserLevel, recomputed here from the
            // stored counters.
            int userLevelCount = fsCount + ssCount + tsCount + fmCount +ftCount + ceCount + achiveCount;
            userLevelText.GetComponent<Text>().text = "سطح هوش : " + userLevelCount.ToString();
            var sumTopLeague = fsCount + ssCount + tsCount + fmCount + ftCount;
            //sum Challeng
            chalengEnd.GetComponent<Text>().text = ceCount.ToString();
            //league wins
            topLeagueText.GetComponent<Text>().text = sumTopLeague.ToString();
            topLeagueFText.GetComponent<Text>().text = fsCount.ToString();
            topLeagueSText.GetComponent<Text>().text = ssCount.ToString();
            topLeagueTText.GetComponent<Text>().text = tsCount.ToString();
        }
    }
    
    
    
    //***********************************TIME LEAGUE******************************     
    public void timeManag()
    {
        // Chooses which delta to watch: time to league end while the league runs, otherwise time
        // to the next start. The values come from the previous call, so the first call works from
        // zero deltas.
        if (leagueState == 1)
        {
            timeCheker = endDeltaTime.TotalHours;
            
        }
        else
        {
            timeCheker = startDeltaTime.TotalHours;
        }

        // Refreshes only within the last hour of the watched delta, or on the first call while
        // both deltas are still zero. Otherwise the clocks, label and button keep their previous
        // values.
        if (timeCheker <= 1)
        {
            // In state 3 iranTime is not advanced, so the deltas below are computed against its
            // previous value.
            if (leagueState != 3)
            {
                // Shifts UTC by 270 minutes (4 h 30 min) and copies each date part into its own
                // field.
                iranTime = System.DateTime.UtcNow.AddMinutes(270f);
                seconds = iranTime.Second;
                minutes = iranTime.Minute;
                hours = iranTime.Hour;
                day = iranTime.Day;
                month = iranTime.Month;
                year = iranTime.Year;
            }

            if (leagueState == 0)
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException
                // when the string does not parse.
                startLeagueTime = Convert.ToDateTime(challengDates[0]);
                startDeltaTime = startLeagueTime - iranTime;

            }
            else if (leagueState == 1)
            {
                endLeagueTime = Convert.ToDateTime(challengDates[1]);
                endDeltaTime = endLeagueTime - iranTime;

            }
            else if (leagueState == 2)
            {
                startLeagueTime = Convert.ToDateTime(challengDates[2]);
                startDeltaTime = startLeagueTime - iranTime;
            }

            if (leagueState == 0)
            {
                // Unity's object check skips the button when the reference is unassigned or the
                // object is destroyed.
                if (playLeagueButton)
                {
                    playLeagueButton.GetComponent<Button>().enabled = false;
                    playLeagueButton.GetComponent<Image>().color = Color.gray;
                }

                // The label unit depends on size: whole days above 48 hours, whole hours above 1
                // hour, whole minutes while the Minutes component exceeds 1, otherwise seconds.
                // Example: 50 h shows 2 days; 1 min 30 s has Minutes 1, so it shows 90 seconds.
                if (startDeltaTime.TotalHours > 48)
                {
                    strTime = (int)startDeltaTime.TotalDays + "روز تا لیگ بعدی";
                }
                else if (startDeltaTime.TotalHours > 1)
                {
                    strTime = (int)startDeltaTime.TotalHours + "ساعت تا لیگ بعدی";
                }
                else if (startDeltaTime.Minutes > 1)
                {
                    
                    int tempMin = (int)(startDeltaTime.TotalMinutes);
                    strTime =  tempMin+ " دقیقه تا لیگ بعدی";
                }
                else
                {
                    

                    int tempSec = (int)(startDeltaTime.TotalSeconds);
                    strTime = tempSec + " ثانیه تا لیگ بعدی";

                    // A zero or negative delta means the start time has passed without a state
                    // change, so the label switches to the fixed error text.
                    if (startDeltaTime.TotalSeconds <= 0)
                    {
                        strTime = " اختلال در دریافت اطلاعات لیگ";
                    }
                }
            }

            if (leagueState == 1)
            {
                if (playLeagueButton)
                {
                    playLeagueButton.GetComponent<Button>().enabled = true;
                    playLeagueButton.GetComponent<Image>().color = Color.white;

                    // While the league runs, pRewardGet is cleared so that chekReward can offer
                    // the reward again after the state turns 2.
                    PlayerPrefs.SetInt("pRewardGet", 0);
                }
                if (endDeltaTime.TotalHours > 48)
                {
                    strTime = (int)endDeltaTime.TotalDays + " روز تا اتمام لیگ";
                }
                else if (endDeltaTime.TotalHours > 1)
                {
                    strTime = (int)endDeltaTime.TotalHours + " ساعت تا اتمام لیگ";
                }
                else if (endDeltaTime.Minutes > 1)
                {

                    int tempMin = (int)(endDeltaTime.TotalMinutes);
                    strTime = tempMin + " دقیقه تا اتمام لیگ";
                }
                else 
                {
                    

                    int tempSec = (int)(endDeltaTime.TotalSeconds);
                    strTime = tempSec + " ثانیه تا اتمام لیگ";

                    if (endDeltaTime.TotalSeconds <= 0)
                    {
                        strTime = " اختلال در دریافت اطلاعات لیگ";
                    }
                }
            }

            if (leagueState == 2)
            {
                if (playLeagueButton)
                {
                    playLeagueButton.GetComponent<Button>().enabled = false;
                    playLeagueButton.GetComponent<Image>().color = Color.gray;
                }
                if (startDeltaTime.TotalHours > 48)
                {
                    strTime = (int)startDeltaTime.TotalDays + " روز تا لیگ بعدی";
                }
                else if (startDeltaTime.TotalHours > 1)
                {
                    strTime = (int)startDeltaTime.TotalHours + " ساعت تا لیگ بعدی";
                }
                else if (startDeltaTime.Minutes > 1)
                {

                    int tempMin = (int)(startDeltaTime.TotalMinutes);
                    strTime = tempMin + " دقیقه تا لیگ بعدی";
                }
                else
                {
                    

                    int tempSec = (int)(startDeltaTime.TotalSeconds);
                    strTime = tempSec + " ثانیه تا لیگ بعدی";

                    if (startDeltaTime.TotalSeconds <= 0)
                    {
                        strTime = " اختلال در دریافت اطلاعات لیگ";
                    }
                }
            }

            // State 3 overrides any label set above with the inactive text.
            if(leagueState==3)
            {
                strTime = "لیگ غیر فعال است.";
            }

            if (timerText)
            {
                timerText.GetComponent<Text>().enabled = true;
                timerText.GetComponent<Text>().text = strTime;
            }

            // D1 and D2 pad each part. Example: 1 day 3 h 5 min 9 s becomes " 1 : 03 : 05 : 09 ".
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


        //**************************
        

        if (leagueState != 3)
        {
            // Runs even when the refresh above was skipped, so every state other than 3 enables
            // the league icon.
            leagueIcon.GetComponent<Button>().enabled = true;
            leagueIcon.GetComponent<Image>().color = Color.white;
            leagueIconTab.GetComponent<Image>().color = Color.white;
        }

    }

    public void rewardGet()
    {
        // Plays a popup that is destroyed after 3 seconds. It then credits the league reward from
        // the stored server amounts and the rank and score that getRankPlayer set.
        var currPrefab = Instantiate(pop, parenterLeagueReward.transform.position, Quaternion.identity);
        currPrefab.transform.SetParent(parenterLeagueReward.transform);
        Destroy(currPrefab, 3f);

        currentCoin = PlayerPrefs.GetInt("pcurrentCoin");

        var tempScore = PlayerPrefs.GetInt("pscore");
        freeHelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
        refreshHelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");

        rewardCoin = PlayerPrefs.GetInt("pRewardCoin");
        rewardHelp = PlayerPrefs.GetInt("pRewardHelp");

        // Integer math. Example: rewardCoin 1000, rank 1 and score 30 give 1000 / 5 = 200, times
        // 30 = 6000 coins. The same amount is also added to the score.
        var rRewardCoin = (rewardCoin / (currentRank + 4)) * currentScore;

        // Example with rewardHelp 10 and rank 1: score 100 gives (10 - 2) * 100 = 800, so 800 /
        // 400 = 2 free helps and 800 / 250 = 3 refresh helps. Score 40 gives 320, so 0 and 1.
        var rRewardFHelp = ((rewardHelp - (currentRank + 1)) * currentScore) / (rewardHelp * 40);
        var rRewardRHelp = ((rewardHelp - (currentRank + 1)) * currentScore) / (rewardHelp * 25);
        currentCoin += rRewardCoin;
        tempScore += rRewardCoin;

        freeHelpCount += rRewardFHelp;
        refreshHelpCount += rRewardRHelp;

        rCoinText.GetComponent<Text>().text = rRewardCoin.ToString();
        rScoreText.GetComponent<Text>().text = rRewardCoin.ToString();
        rFHText.GetComponent<Text>().text = rRewardFHelp.ToString();
        rRHText.GetComponent<Text>().text = rRewardRHelp.ToString();

        PlayerPrefs.SetInt("pcurrentCoin", currentCoin);
        PlayerPrefs.SetInt("pscore", tempScore);
        PlayerPrefs.SetInt("pFreeHelpCount", freeHelpCount);
        PlayerPrefs.SetInt("pRefreshHelpCount", refreshHelpCount);
        // Marks the reward as taken, so chekReward keeps the button hidden until timeManag clears
        // the flag during a running league.
        PlayerPrefs.SetInt("pRewardGet", 1);
        rewardmessagePanel.SetActive(true);
        rewardButton.SetActive(false);

        //challengEnd count
        if (currentRank == 1)
        {
            // Counts the placement. Ranks 1 to 4 each have their own key, ranks 5 to 7 share
            // pFiveInLeague, and other ranks add nothing.
            var cCount = PlayerPrefs.GetInt("pFirstInLeague");
            cCount++;
            PlayerPrefs.SetInt("pFirstInLeague", cCount);
        }
        if (currentRank == 2)
        {
            var cCount = PlayerPrefs.GetInt("pSecondInLeague");
            cCount++;
            PlayerPrefs.SetInt("pSecondInLeague", cCount);
        }
        if (currentRank == 3)
        {
            var cCount = PlayerPrefs.GetInt("pThirdInLeague");
            cCount++;
            PlayerPrefs.SetInt("pThirdInLeague", cCount);
        }
        if (currentRank == 4)
        {
            var cCount = PlayerPrefs.GetInt("pFourInLeague");
            cCount++;
            PlayerPrefs.SetInt("pFourInLeague", cCount);
        }
        if (currentRank >= 5 && currentRank <= 7)
        {
            var cCount = PlayerPrefs.GetInt("pFiveInLeague");
            cCount++;
            PlayerPrefs.SetInt("pFiveInLeague", cCount);
        }
    }
    //*******************************

    public void leagueLevels()
    {
        // From the second league level on, copies the saved next level and arena into the keys the
        // level scene reads. It then sets game type 2 and loads level_01.
        if (PlayerPrefs.GetInt("pLeagueLevel") > 1)
        {
            var tempArenaNumber = PlayerPrefs.GetInt("pLeagueArenaNum");
            var tempNextLevel = PlayerPrefs.GetInt("pLeagueNextLevel");

            PlayerPrefs.SetInt("pCurrentLevel", tempNextLevel);
            PlayerPrefs.SetInt("pArenaNum", tempArenaNumber);
        }
        PlayerPrefs.SetInt(" pGameType", 2);
        SceneManager.LoadScene("level_01");
    }

    public void leagueChekerFunc()
    {
        // Requires 75 unlocked levels; below that it only shows the unlock notice.
        if (PlayerPrefs.GetInt("pTotalLevel") > 74)
        {
            leaguePanel.SetActive(true);
            currentLeague = PlayerPrefs.GetInt("pCurrentLeague");
            lastLeague = PlayerPrefs.GetInt("pLastLeague");

            // A league counter above the last one seen means a new league. pStartLeagu is cleared
            // so that startLeagueFunc picks a fresh random start level.
            if (currentLeague > lastLeague)
            {
                PlayerPrefs.SetInt("pLastLeague", currentLeague);
                PlayerPrefs.SetInt("pStartLeagu", 0);
            }

            leaguePanel.SetActive(true);
            startLeagueFunc();

            // During a running league, the player's league level is sent, then the league table is
            // fetched. The two coroutines run independently, and the table fetch chains into the
            // rank lookup.
            if (PlayerPrefs.GetInt("pLeagueState") == 1)
            {
                onSendLeaderboard(4);
            }

            onGetTopPlayers(4);
        }
        else
        {
            messagePanel.SetActive(true);
            messageText.GetComponent<Text>().text = "لیگ آنلاین پس از رد کردن 75 مرحله از بازی، برای شما فعال خواهد شد!";
        }


    }

    public void startLeagueFunc()
    {
        // Without a login, both account panels open. When logged in, the first entry into a
        // running league picks a random start. Random.Range with ints excludes the upper bound, so
        // the level is 10 to levelCount[0] - 1 in arena 1. Setting pStartLeagu prevents a repeat.
        if (!player.isLogin)
        {
            loginPanel.SetActive(true);
            registerPanel.SetActive(true);
        }
        else
        {
            leaguePanel.SetActive(true);
            startLeague = PlayerPrefs.GetInt("pStartLeagu");

            if (startLeague == 0 && PlayerPrefs.GetInt("pLeagueState") == 1)
            {
                var rLevel = 0;

                rLevel = UnityEngine.Random.Range(10, levelCount[0]);
                PlayerPrefs.SetInt("pCurrentLevel", rLevel);
                PlayerPrefs.SetInt("pArenaNum", 1);
                PlayerPrefs.SetInt("pLeagueLevel", 1);
                PlayerPrefs.SetInt("pStartLeagu", 1);

                Debug.Log("arenaNum = " + PlayerPrefs.GetInt("pArenaNum"));
            }
        }
    }
    //***************************LEADER BOARD****************************************


    public void onLBPanelActive()
    {
        // Opens the leaderboard with the profile drawn on top and refreshed, or the register panel
        // for a guest.
        if (player.isLogin)
        {
            leaderBoardPanel.SetActive(true);
            profilePanel.GetComponent<RectTransform>().SetAsLastSibling();
            profileTexter();
        }
        else
        {
            registerPanel.SetActive(true);
        }
        
    }
    //***********************
    public void bUpdate()
    {
        Debug.Log(messageLink);
        messageBox.SetActive(false);
        var tempLink = "https://" + messageLink;
        Application.OpenURL(tempLink);
    }
    //*********************

    void Update()
    {
      
      }

    public void chekReward()
    {
        // Shows the green reward button only for ranks up to 7, in state 2, and while pRewardGet
        // is still 0.
        if (currentRank <= 7 && leagueState == 2 && PlayerPrefs.GetInt("pRewardGet") == 0)
        {
            rewardButton.SetActive(true);
            Debug.Log(currentRank);
            rewardButton.GetComponent<Button>().enabled = true;
            rewardButton.GetComponent<Image>().color = Color.green;
        }

    }
    


    /// <summary>
    /// Registers with the fixed name "noName" plus the email, username, password and mobile fields.
    /// </summary>
    public void onRegisterUser ( ) 
    {
		Debug.Log (  emailInput.text + "   " + usernameInput.text + "   " + mobileNumber.text);
		StartCoroutine (  registerUser ("noName",  emailInput.text, usernameInput.text, passwordInput.text,mobileNumber.text) );

	}

	/// <summary>
	/// When the reply is a success with an empty error, it logs in through onLogin. onLogin reuses
	/// the same username and password fields and then uploads local progress.
	/// </summary>
	public IEnumerator registerUser ( string name,  string email, string userName, string password,string phoneNumber ) {

		form = new WWWForm ();
		form.AddField ( "userName", userName );
		form.AddField ( "password", password );
		form.AddField ("name", name );
		form.AddField ( "email", email );
		form.AddField ( "phoneNumber", phoneNumber );
		WWW w = new WWW ( URL + "userRegister.php", form );
		yield return w;
		if ( string.IsNullOrEmpty ( w.error ) ) {
			Debug.Log ( w.text );
			UserReport response = JsonUtility.FromJson <UserReport> ( w.text );
			if ( response.success ) {
				if ( response.error != string.Empty ) {
					Debug.Log ( response.error );
				} else {
					Debug.Log ( "registration successful." );

					onLogin();
				}
			} else {
				Debug.Log ( "An error occured" );
			}

		}
	}

    

	/// <summary>
	/// The username is posted under the email field. A success reply with a non-empty message is
	/// treated as a login error and shown; a transport failure shows w.error.
	/// </summary>
	public IEnumerator loginUser (  string userName, string password ) {

		form = new WWWForm ();
		form.AddField ("email", userName );
		form.AddField ( "password", password );
		WWW w = new WWW ( URL + "userLogin.php", form );
		yield return w;
		if ( string.IsNullOrEmpty ( w.error ) ) {
			Debug.Log ( w.text );
			User response = JsonUtility.FromJson <User> ( w.text );
			if ( response.success ) {
				if ( response.message != string.Empty ) {
					Debug.Log ( response.message );
					loginErrorText.text = response.message;
					loginErrorPanel.SetActive(true);
				} else {
					// isLogin is set locally before saving, so later calls to loadPlayer restore a
					// logged-in session.
					response.isLogin = true;
					savePlayer ( response );
					loadPlayer ( );
					Debug.Log ( "login successful." );

					registerPanel.SetActive(false);
					leaderBoardPanel.SetActive(true);
					profilePanel.GetComponent<RectTransform>().SetAsLastSibling();
					
					// loginType is already set here: onLogin assigns it right after
					// StartCoroutine, while the coroutine is waiting on the request. A value of 2
					// replaces local progress with the cloud save; 1 and 3 push local progress up.
					if (loginType == 2)
					{
                        onGetUserData();
                    }

					if (loginType == 1)
					{
						onSendUserData();
                    }

					if (loginType == 3)
					{
						onSendUserData();
					}
				    
				}
			} else {
				Debug.Log ( "An error occured" );
				loginErrorText.text = response.message;
				loginErrorPanel.SetActive(true);
			}
		} else {
			Debug.Log ( "An error occured." );
			loginErrorText.text = w.error;
			loginErrorPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Login from the register form fields, as type 1.
	/// </summary>
	public void onLogin ( ) 
    {
		StartCoroutine ( loginUser ( usernameInput.text, passwordInput.text ) );
		loginType = 1;
	}

    /// <summary>
    /// Login from the dedicated login fields, as type 2. When isBacktoryLogin is 1 it becomes type
    /// 3 and the flag is cleared, so only one login uses it.
    /// </summary>
    public void onLogin2()
    {
        StartCoroutine(loginUser(logeUsernameInput.text, LogePasswordInput.text));
        Debug.Log(logeUsernameInput.text);
        loginType = 2;

	    if (PlayerPrefs.GetInt("isBacktoryLogin") == 1)
	    {
            loginType = 3;
            PlayerPrefs.SetInt("isBacktoryLogin", 0);
	    }

    }
    //************************GET TOP PLAYER**************************************
    IEnumerator getTopPlayers(string table, string leadScoreName, int limitPlayer, int tableType)
    {
        // tableType picks the container. Types 1, 2 and 3 use the content objects with pfRankItem;
        // type 4 uses contentLeage with the league prefab. Other values keep the previous
        // container with the default prefab.
        prefabRank = pfRankItem;
        if (tableType == 1)
        {
            contentParent = content;
        }
        else if (tableType == 2)
        {
            contentParent = content2;
        }
        else if (tableType == 3)
        {
            contentParent = content3;
        }
        else if (tableType == 4)
        {
            contentParent = contentLeage;
            prefabRank = pfLeagueRankItem;
        }

        playersList = new List<TopPlayers>();

        form = new WWWForm();
        form.AddField("leaderTable", table);
        form.AddField("leaderLimit", limitPlayer);
        form.AddField("leadScoreName", leadScoreName);
        WWW w = new WWW(URL + "getTopPlayers.php", form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            var jsonNode = SimpleJSON.JSON.Parse(w.text);

            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop and every old row is removed.
            for (int i = 0; i < contentParent.transform.childCount; i++)
                Destroy(contentParent.transform.GetChild(i).gameObject);
            // Rank is the position in the reply, starting at 1. leaderValue is read as a string
            // and converted with Convert.ToInt32, which throws on non-numeric text.
            for (int i = 0; i < jsonNode.Count; i++)
            {
                playersList.Add(new TopPlayers(jsonNode[i]["userId"], i + 1, Convert.ToInt32((string)jsonNode[i]["leaderValue"])));
                var cPrefab = Instantiate(prefabRank);
                // Passing true keeps the new row's world position when it joins the container.
                cPrefab.transform.SetParent(contentParent.transform, true);
                cPrefab.GetComponent<rankItem>().score = playersList[i].score;
                cPrefab.GetComponent<rankItem>().goRankText.text = playersList[i].rank.ToString();
                cPrefab.GetComponent<rankItem>().goUserText.text = playersList[i].userName;
                cPrefab.GetComponent<rankItem>().goScoreText.text = playersList[i].score.ToString();
                cPrefab.GetComponent<rankItem>().rank = playersList[i].rank;
            }

            // The league table also fetches the player's own rank, which can enable the reward
            // button.
            if (tableType == 4)
            {
                onGetRankPlayer();
            }

        }
        else
        {
            Debug.Log("An error occured.");
        }
    }

    /// <summary>
    /// Maps tableType to a table name, fetching up to 100 rows: topScore by default or for 1,
    /// topLevel for 2, topAchive for 3, topLeague for 4. For the non-league tables, the player's
    /// own value is sent first; for the league, leagueChekerFunc sends it.
    /// </summary>
    public void onGetTopPlayers(int tableType)
    {
        var leaderTable = "topScore";
        var leaderScoreName = "leaderValue";
        var limitPlayer = 100;

        if (tableType == 2)
        {
            leaderTable = "topLevel";

        }
        else if (tableType == 3)
        {
            leaderTable = "topAchive";



        }
        else if (tableType == 4)
        {
            leaderTable = "topLeague";

        }
        
        if(tableType !=4)onSendLeaderboard(tableType);
        StartCoroutine(getTopPlayers(leaderTable, leaderScoreName,limitPlayer, tableType));
    }


    //******************SEND LEADER BOARD*************
    IEnumerator sendLeaderboard(string leadTable, string leadScoreName, string user, int score)
    {
        // Posts only when logged in, and otherwise does nothing. The leadScoreName argument is
        // sent under the leadScoreID field.
        if (player.isLogin) { 
        form = new WWWForm();
        form.AddField("leadTable", leadTable);
        form.AddField("leadScoreID", leadScoreName);
        form.AddField("userId", user);
        form.AddField("score", score);
        WWW w = new WWW(URL + "sendLeaderboard.php", form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            UserReport response = JsonUtility.FromJson<UserReport>(w.text);
            if (response.success)
            {
                if (response.error != string.Empty)
                {
                    Debug.Log(response.error);
                }
                else
                {
                    Debug.Log("send successful.");
                    Debug.Log("user => " + user);
                }
            }
            else
            {
                Debug.Log("An error occured to send LeaderBoard       leadt = " + leadTable + "  pUser =" + user);
            }

        }
            }
    }

    public void onSendLeaderboard(int tableType)
    {

        // The submitted value depends on the table: pscore by default, pTotalLevel for 2,
        // pUserLevel for 3 and pLeagueLevel for 4.
        var leaderTable = "topScore";
        var leaderScoreName = "leaderValue";
        string playerUser = player.userName;
        var score = PlayerPrefs.GetInt("pscore");

        if (tableType == 2)
        {
            leaderTable = "topLevel";
            leaderScoreName = "leaderValue";
            score = PlayerPrefs.GetInt("pTotalLevel");


        }
        else if (tableType == 3)
        {
            leaderTable = "topAchive";
            leaderScoreName = "leaderValue";
            score = PlayerPrefs.GetInt("pUserLevel");


        }
        else if (tableType == 4)
        {
            leaderTable = "topLeague";
            leaderScoreName = "leaderValue";
            score = PlayerPrefs.GetInt("pLeagueLevel");


        }

        StartCoroutine(sendLeaderboard(leaderTable, leaderScoreName, playerUser, score));
    }

    //*******************GET RANK PLAYER**************************

    IEnumerator getRankPlayer(string table, string leadScoreName, string userId)
    {
        // Each returned row overwrites currentRank and currentScore and calls chekReward, so when
        // there are several rows the last one decides.
        playersList = new List<TopPlayers>();
        form = new WWWForm();
        form.AddField("leaderTable", table);
        form.AddField("userId", userId);
        form.AddField("leadScoreName", leadScoreName);

        WWW w = new WWW(URL + "getRankPlayer.php", form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            var jsonNode = SimpleJSON.JSON.Parse(w.text);

            for (int i = 0; i < jsonNode.Count; i++)
            {
                playersList.Add(new TopPlayers(jsonNode[i]["userId"], Convert.ToInt32((string)jsonNode[i]["rank"]), Convert.ToInt32((string)jsonNode[i]["leaderValue"])));
                currentRank = playersList[i].rank;
                currentScore = playersList[i].score;
                Debug.Log("Rank: " + playersList[i].rank + " player:  " + playersList[i].userName + "  score: " + playersList[i].score);
                chekReward();
            }
        }
        else
        {
            Debug.Log("An error occured.");
        }
    }

    /// <summary>
    /// Looks up the account's own rank in the league table by username.
    /// </summary>
    public void onGetRankPlayer()
    {
        var leaderTable = "topLeague";
        var leaderScoreName = "leaderValue";
        var userId = player.userName;
        Debug.Log(userId);
        StartCoroutine(getRankPlayer(leaderTable, leaderScoreName, userId));
    }

    //********************************************* 

    public void savePlayer (User players ) {
		// Overwrites playerInfo.dat in persistentDataPath with the account as JSON.
		File.WriteAllText ( Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson ( players ) );
	}

	/// <summary>
	/// A missing file leaves player unchanged. JsonUtility throws ArgumentException on malformed
	/// JSON; that exception is caught and logged, and the old player is kept.
	/// </summary>
	public void loadPlayer ( ) {
		if ( File.Exists ( Application.persistentDataPath + "/playerInfo.dat" ) ) {
			try {
				User loaded = JsonUtility.FromJson<User> ( File.ReadAllText ( Application.persistentDataPath + "/playerInfo.dat" ) );
				if ( loaded != null ) player = loaded;
			} catch ( ArgumentException ) {
				Debug.Log ( "An error occured" );
			}
		}
	}

    /// <summary>
    /// Acts only when the account file exists. It blanks the in-memory account, marks it as a
    /// logged-out guest and writes it back, then resets pFTimeLoad and messageLink.
    /// </summary>
    public void onLogOut()
    {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            player.name = string.Empty;
            player.userName = string.Empty;
            player.email = string.Empty;
            player.isGuest = true;
            player.message = string.Empty;
            player.success = false;
            player.isLogin = false;
            player.phoneNumber = string.Empty;
            File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(player));

            PlayerPrefs.SetInt("pFTimeLoad", 0);
            messageLink = "0";
        }

    }

    
    //User Data********************
    IEnumerator sendUserData(string dataTable, string mainData, string levelData, string coinData, string otherData, string giftIndexList,string achivFullList)
    {

        // Posts the packed strings to the table named by dataTable under the account username.
        // Without a login it only logs.
        if(player.isLogin)
        {
            form = new WWWForm();
            form.AddField("dataTable", dataTable);
            form.AddField("userId", player.userName);
		    form.AddField ( "mainData",mainData );
		    form.AddField ( "levelData", levelData );
		    form.AddField ( "coinData", coinData );
		    form.AddField ( "otherData", otherData );
		    form.AddField ( "giftIndexList", giftIndexList );
	        form.AddField("achivFullList", achivFullList);

	        WWW w = new WWW(URL + "savePlayerData.php", form);
            yield return w;
            if (string.IsNullOrEmpty(w.error))
            {
                UserReport response = JsonUtility.FromJson<UserReport>(w.text);
                if (response.success)
                {
                    if (response.error != string.Empty)
                    {
                        Debug.Log(response.error);
                    }
                    else
                    {
                        Debug.Log("send successful.");
                    }
                }
                else
                {
                    Debug.Log("An error occured sendUserData");
                    Debug.Log(response.error + " username => " + player.userName);
                }
                
            }
            
        }
        else
        {
            Debug.Log("please login");
        }

    }

    public void onSendUserData()
    {

	    //************** main

	    string tempMainData = string.Empty;

        // Packs counters into dash-joined strings whose positions startGetData reads back. The
        // main data is score, coin, free help and refresh help. Example: score 120, 300 coins, 2
        // free helps and 1 refresh help give "120-300-2-1".
        var score = PlayerPrefs.GetInt("pscore");
        var coin = PlayerPrefs.GetInt("pcurrentCoin");
        var freehelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
        var refreshhelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");

	    tempMainData = score.ToString() + "-" + coin.ToString() + "-" + freehelpCount.ToString()+ "-"+refreshhelpCount.ToString();
        //******************************
        string tempLevelData = string.Empty;

        var lastOnlockedA1 = PlayerPrefs.GetInt("plastLevelOnlockedA1");
        var lastOnlockedA2 = PlayerPrefs.GetInt("plastLevelOnlockedA2");
        var lastOnlockedA3 = PlayerPrefs.GetInt("plastLevelOnlockedA3");
        var lastOnlockedA4 = PlayerPrefs.GetInt("plastLevelOnlockedA4");
        var lastOnlockedA5 = PlayerPrefs.GetInt("plastLevelOnlockedA5");
        var lastOnlockedA6 = PlayerPrefs.GetInt("plastLevelOnlockedA6");
        var lastOnlockedA7 = PlayerPrefs.GetInt("plastLevelOnlockedA7");

        // Level data covers arenas A1 to A7 in order; startGetData reads these seven parts by
        // index.
        tempLevelData = lastOnlockedA1.ToString() + "-" + lastOnlockedA2.ToString() + "-" + lastOnlockedA3.ToString() + "-" + lastOnlockedA4.ToString() + "-" + lastOnlockedA5.ToString()+ "-" + lastOnlockedA6.ToString()+ "-" + lastOnlockedA7.ToString();

		//*****************
        string tempCoinData = string.Empty;
        var sumDorost = PlayerPrefs.GetInt("pSumDorostCount");
        var oneDorost = PlayerPrefs.GetInt("pOneDorostCount");
        var freeDorost = PlayerPrefs.GetInt("pFreeDorostCount");
        var videoDorost = PlayerPrefs.GetInt("pVideoDorostCount");
        var qalatCount = PlayerPrefs.GetInt("pQalatCount");
        // Five coin and answer counters, read back by startGetData at indexes 0 to 4 in this
        // order.
        tempCoinData = sumDorost.ToString() + "-" + oneDorost.ToString() + "-" + freeDorost.ToString() + "-" + videoDorost.ToString() + "-" + qalatCount.ToString();
		//******************
        string tempOtherData = string.Empty;

        var fsCount = PlayerPrefs.GetInt("pFirstInLeague");
        var ssCount = PlayerPrefs.GetInt("pSecondInLeague");
        var tsCount = PlayerPrefs.GetInt("pThirdInLeague");
        var fmCount = PlayerPrefs.GetInt("pFourInLeague");
        var ftCount = PlayerPrefs.GetInt("pFiveInLeague");
        var ceCount = PlayerPrefs.GetInt("pChalengEndCount");

        var buyCount = PlayerPrefs.GetInt("pBuyCount");
        var inviteCount = PlayerPrefs.GetInt("pInviteCount");
        var shopOpen = PlayerPrefs.GetInt("pShopOpenCount");
        var aboutOpen = PlayerPrefs.GetInt("pAboutOpenCount");
        var achivOpen = PlayerPrefs.GetInt("pAchiveOpenCount");
        var leaderOpen = PlayerPrefs.GetInt("pLeaderOpenCount");
        var ChalengOpen = PlayerPrefs.GetInt("pChalengOpenCount");
        var leagueOpen = PlayerPrefs.GetInt("pLeagueOpenCount");

        // Fourteen counters: five league placements, finished challenges, then buy, invite and six
        // panel-open counts. startGetData reads them back by index 0 to 13.
        tempOtherData = fsCount.ToString() + "-" + ssCount.ToString() + "-" + tsCount.ToString() + "-" + fmCount.ToString() + "-" +ftCount.ToString() + "-" + ceCount.ToString() + "-" + buyCount.ToString() + "-" + inviteCount.ToString()
            + "-" + shopOpen.ToString() + "-" + aboutOpen.ToString() + "-" + achivOpen.ToString() + "-" + leaderOpen.ToString() + "-" + ChalengOpen.ToString() + "-" + leagueOpen.ToString();

        // An unset gift list is sent as "-".
        var tempGiftIndexList = PlayerPrefs.GetString("pGiftIndexList", "-");

        var tempAchiveIndexList = PlayerPrefs.GetString("pAchiveList");



                StartCoroutine(  sendUserData ( "playerdata",tempMainData,tempLevelData,tempCoinData,tempOtherData,tempGiftIndexList,tempAchiveIndexList)  );  
         
    }

    //!*!*!*!*!*!*!*!*!*!*GET!*!*!*!*!*!*!*!*!*!*!
    IEnumerator getUserData()
    {

        // On a success reply with an empty message, it applies the data through startGetData and
        // then loads LevelManager. That scene also loads when startGetData took the reset branch.
        if(player.isLogin)
        {
            form = new WWWForm();
            form.AddField("userId", player.userName);

            WWW w = new WWW(URL + "loadPlayerData.php", form);
            yield return w;
            if(string.IsNullOrEmpty(w.error))
            {
                UserSaveDataReq response = JsonUtility.FromJson<UserSaveDataReq>(w.text);

                if (response.success)
                {
                    if (response.message != string.Empty)
                    {
                        Debug.Log(response.message);
                    }
                    else
                    {
                        var tempMainData = response.mainData;
                        var tempLevelData = response.levelData;
                        var tempCoinData = response.coinData;
                        var tempOtherData = response.otherData;
                        var tempGiftIndexList = response.giftIndexList;
                        var tempAchiveIndexList = response.achivFullList;
                        Debug.Log(tempMainData + "  and  " + tempLevelData + "  and  " + tempCoinData + "  and  " + tempOtherData + "  and  " + tempGiftIndexList + "  and  " + tempAchiveIndexList);

                        startGetData(tempMainData, tempLevelData, tempCoinData, tempOtherData, tempGiftIndexList,tempAchiveIndexList);

                        Debug.Log("successful.");
                        Debug.Log(w.text);


                        SceneManager.LoadScene("LevelManager");


                    }
                }
                else
                {
                    Debug.Log("An error occured");
                }

            }
        }

    }


	public void onGetUserData()
	{
        StartCoroutine(getUserData());
    }

	public void startGetData(string mainData, string levelData,string reqCoinData,string otherData,string giftIndexList,string achivFullList)
	{
	    // Each string must split into enough parts for the indexes read below (7, 4, 5 and 14), or
	    // indexing throws. A part that does not parse becomes 0.
	    var tempMainData = mainData.Split('-');
        var tempLevelData = levelData.Split('-');
        var tempReqCoinData = reqCoinData.Split('-');
        var tempOtherData = otherData.Split('-');

        int myInt=0;

		//*************tempLevel*************************
		Int32.TryParse(tempLevelData[0], out myInt);
		// Arena 1 progress also seeds pCurrentLevel, plastLevelOnlocked and the arena 1 gift
		// level.
		PlayerPrefs.SetInt("plastLevelOnlockedA1", myInt);
		PlayerPrefs.SetInt("pCurrentLevel", myInt);
        PlayerPrefs.SetInt("plastLevelOnlocked", myInt);
        PlayerPrefs.SetInt("pgiftLevelA1", myInt);

		// A zero A1 value clears all PlayerPrefs, shows the fixed notice and logs out. No other
		// field is applied in that case.
		if (myInt == 0)
		{
            messageBox.SetActive(true);
            messageTextObject.GetComponent<Text>().text = "به علت تغییر غیر مجاز در دیتای بازی ماهرخ، بازی شما به تنظیمات اولیه برمیگردد. از شما خواهشمندیم زین پس سعی در هک کردن بازی ماهرخ نداشته باشید. ";
            PlayerPrefs.DeleteAll();
            messageLink = "0";
            onLogOut();

        }
		else
		{
		Int32.TryParse(tempLevelData[1], out myInt);
		PlayerPrefs.SetInt("plastLevelOnlockedA2", myInt);
		PlayerPrefs.SetInt("pgiftLevelA2", myInt);
        // A positive count marks the arena active. Zero leaves any existing flag as it is.
        if (myInt > 0) PlayerPrefs.SetInt("pArenaTwoActiv", 1);
		//****
		Int32.TryParse(tempLevelData[2], out myInt);
		PlayerPrefs.SetInt("plastLevelOnlockedA3", myInt);
		PlayerPrefs.SetInt("pgiftLevelA3", myInt);
        if (myInt > 0) PlayerPrefs.SetInt("pArenaThreeActiv", 1);
      
        //****
        Int32.TryParse(tempLevelData[3], out myInt);
		PlayerPrefs.SetInt("plastLevelOnlockedA4", myInt);
		PlayerPrefs.SetInt("pgiftLevelA4", myInt);
        if (myInt > 0) PlayerPrefs.SetInt("pArenaFourActiv", 1);
        
        //****
        Int32.TryParse(tempLevelData[4], out myInt);
		PlayerPrefs.SetInt("plastLevelOnlockedA5", myInt);
		PlayerPrefs.SetInt("pgiftLevelA5", myInt);
        if (myInt > 0) PlayerPrefs.SetInt("pArenaFiveActiv", 1);
        
        //*************************
        Int32.TryParse(tempLevelData[5], out myInt);
		PlayerPrefs.SetInt("plastLevelOnlockedA6", myInt);
        PlayerPrefs.SetInt("pgiftLevelA6", myInt);
        if (myInt > 0) PlayerPrefs.SetInt("pArenaSixActiv", 1);
        
        //*************************
        Int32.TryParse(tempLevelData[6], out myInt);
		PlayerPrefs.SetInt("plastLevelOnlockedA7", myInt);
        PlayerPrefs.SetInt("pgiftLevelA7", myInt);
        if (myInt > 0) PlayerPrefs.SetInt("pArenaSevenActiv", 1);

        //********temp MainData

        Int32.TryParse(tempMainData[0], out myInt);
		PlayerPrefs.SetInt( "pscore", myInt );

		Int32.TryParse(tempMainData[1], out myInt);
		PlayerPrefs.SetInt ( "pcurrentCoin", myInt );

		Int32.TryParse(tempMainData[2], out myInt);
		PlayerPrefs.SetInt ( "pFreeHelpCount", myInt );

		Int32.TryParse(tempMainData[3], out myInt);
		PlayerPrefs.SetInt ( "pRefreshHelpCount", myInt );

		//********

		Int32.TryParse(tempReqCoinData[0], out myInt);
		PlayerPrefs.SetInt ( "pSumDorostCount", myInt );

		Int32.TryParse(tempReqCoinData[1], out myInt);
		PlayerPrefs.SetInt ( "pOneDorostCount", myInt );

		Int32.TryParse(tempReqCoinData[2], out myInt);
		PlayerPrefs.SetInt ( "pFreeDorostCount", myInt );

		Int32.TryParse(tempReqCoinData[3], out myInt);
		PlayerPrefs.SetInt ( "pVideoDorostCount", myInt );

		Int32.TryParse(tempReqCoinData[4], out myInt);
		PlayerPrefs.SetInt ( "pQalatCount", myInt );

		//***********************

		Int32.TryParse (tempOtherData [0], out myInt);
		PlayerPrefs.SetInt ("pFirstInLeague", myInt);

		Int32.TryParse (tempOtherData [1], out myInt);
		PlayerPrefs.SetInt ("pSecondInLeague", myInt);

		Int32.TryParse (tempOtherData [2], out myInt);
		PlayerPrefs.SetInt ("pThirdInLeague", myInt);

		Int32.TryParse (tempOtherData [3], out myInt);
		PlayerPrefs.SetInt ("pFourInLeague", myInt);

		Int32.TryParse (tempOtherData [4], out myInt);
		PlayerPrefs.SetInt("pFiveInLeague", myInt);

		Int32.TryParse (tempOtherData [5], out myInt);
		PlayerPrefs.SetInt ("pChalengEndCount", myInt);

		Int32.TryParse (tempOtherData [6], out myInt);
		PlayerPrefs.SetInt ("pBuyCount", myInt);

		Int32.TryParse (tempOtherData [7], out myInt);
		PlayerPrefs.SetInt ("pInviteCount", myInt);

		Int32.TryParse (tempOtherData [8], out myInt);
		PlayerPrefs.SetInt ("pShopOpenCount", myInt);

		Int32.TryParse (tempOtherData [9], out myInt);
		PlayerPrefs.SetInt ("pAboutOpenCount", myInt);

		Int32.TryParse (tempOtherData [10], out myInt);
		PlayerPrefs.SetInt ("pAchiveOpenCount", myInt);

		Int32.TryParse (tempOtherData [11], out myInt);
		PlayerPrefs.SetInt ("pLeaderOpenCount", myInt);

		Int32.TryParse (tempOtherData [12], out myInt);
		PlayerPrefs.SetInt ("pChalengOpenCount", myInt);

		Int32.TryParse (tempOtherData [13], out myInt);
		PlayerPrefs.SetInt ("pLeagueOpenCount", myInt);

		//******************
		PlayerPrefs.SetString ("pGiftIndexList", giftIndexList);
		PlayerPrefs.SetString("pAchiveList", achivFullList);
		}
		

		// Saves in both branches and refreshes the profile. After the reset branch the player is
		// logged out, so profileTexter leaves the labels unchanged.
		PlayerPrefs.Save();
        profileTexter();
	}

    /// <summary>
    /// Requests a fixed message id from tb_message. A number above the stored one shows the box,
    /// keeps the link and stores the number, so each message shows once.
    /// </summary>
    IEnumerator getMessage()
    {
        form = new WWWForm();
        form.AddField("messageTable", "tb_message");
        form.AddField("messageId", "5afa82e79d1bbb000133b24c");
        WWW w = new WWW(URL + "getMessage.php", form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            MessageResponse response = JsonUtility.FromJson<MessageResponse>(w.text);
            if (response.success)
            {
                if (response.error != string.Empty)
                {
                    Debug.Log(response.message);
                }
                else
                {
                    messageNumber = response.messageNum;
                    messageType = response.messageType;

                    if (messageNumber > lastMessageNumber)
                    {
                        messageBox.SetActive(true);

                        messageTextObject.GetComponent<Text>().text = response.message;
                        messageLink = response.mLink;

                        lastMessageNumber = messageNumber;
                        PlayerPrefs.SetInt("pmessageNumber", lastMessageNumber);
                        Debug.Log("messageLink = " + messageLink);
                    }


                    Debug.Log("successful get massege");
                    Debug.Log(w.text + response.messageNum);
                    Debug.Log(messageLink);
                }
            }
            else
            {
                Debug.Log("An error occured getMessage");
            }

        }
    }
    

    public void onGetMessage()
    {
        StartCoroutine(getMessage());
    }

    //******

    public IEnumerator updateUser ( string name,  string email, string userName, string password,string phoneNumber ) {

        // Posts the same fields to the same registration endpoint as registerUser, but only logs
        // the outcome and does not log in.
        form = new WWWForm();
        form.AddField("userName", userName);
        form.AddField("password", password);
        form.AddField("name", name);
        form.AddField("email", email);
        form.AddField("phoneNumber", phoneNumber);
        WWW w = new WWW(URL + "userRegister.php", form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            Debug.Log(w.text);
            UserReport response = JsonUtility.FromJson<UserReport>(w.text);
            if (response.success)
            {
                if (response.error != string.Empty)
                {
                    Debug.Log(response.error);
                }
                else
                {
                    Debug.Log("registration successful.");
                }
            }
            else
            {
                Debug.Log("An error occured");
            }
        }
    }

    //************league info****************************

    public class leagueInfoRes
    {
        /// <summary>
        /// Reply of getLeagueInfo.php. The three date strings go into challengDates, and the ints
        /// go into both the fields and PlayerPrefs.
        /// </summary>
        public string league_start;
        public string league_end;
        public string nextleague_start;
        public int league_count;
        public int league_state;
        public int league_type;
        public int reward_coin;
        public int reward_help;
        public int league_time;

        public bool success;
        public string error;
    }

    /// <summary>
    /// Stores the league values and saves PlayerPrefs, then runs timeManag so the label, icon and
    /// play button follow the new state.
    /// </summary>
    IEnumerator getLeagueInfo(string LeagueId)
    {
        form = new WWWForm();
        form.AddField("leagueId", LeagueId);
        

        WWW w = new WWW(URL + "getLeagueInfo.php", form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            Debug.Log(w.text);
            leagueInfoRes response = JsonUtility.FromJson<leagueInfoRes>(w.text);
            if (response.success)
            {
                if (response.error != string.Empty)
                {
                    Debug.Log(response.error);
                }
                else
                {
                    // challengDates must already hold three entries, because indexing past the end
                    // of a List throws ArgumentOutOfRangeException.
                    challengDates[0] = response.league_start;
                    challengDates[1] = response.league_end;
                    challengDates[2] = response.nextleague_start;

                    currentLeague = response.league_count;
                    leagueState = response.league_state;
                    leagueType = response.league_type;
                    rewardCoin = response.reward_coin;
                    rewardHelp = response.reward_help;
                    leagueTime = response.league_time;

                    PlayerPrefs.SetInt("pCurrentLeague", currentLeague);
                    PlayerPrefs.SetInt("pLeagueState", leagueState);
                    PlayerPrefs.SetInt("pLeagueType", leagueType);
                    PlayerPrefs.SetInt("pRewardCoin", rewardCoin);
                    PlayerPrefs.SetInt("pRewardHelp", rewardHelp);
                    PlayerPrefs.SetInt("pLeagueTime", leagueTime);
                    PlayerPrefs.Save();

                    timeManag();

                    Debug.Log(" successful get league Info");
                }
            }
            else
            {
                Debug.Log("An error occured to get league Info");
            }
        }
    }
    /// <summary>
    /// Requests league info for a fixed league id.
    /// </summary>
    public void onGetLeagueInfo()
    {
        StartCoroutine(getLeagueInfo("5b18e04f62ebdb0001f13ac9"));
    }
    //***************GIFT DATAS*****************************
    [Serializable]
    public class GiftResponse
    {
        /// <summary>
        /// Reply of getGift.php. A giftIndex of 0 marks an unknown code and a giftCount of 0 an
        /// exhausted one; coin, rhelp and fhelp are the amounts credited.
        /// </summary>
        public string message;
        public int coin;
        public int rhelp;
        public int fhelp;
        public int giftIndex;
        public int giftCount;

        public bool success;
        public string error;
    }



}
//*************
}
