/*
 * Runs the level-select menu. It colours unlocked arena icons, adds per-arena progress into a
 * saved total, and uses that total to gate the daily challenge and the online league. Start does
 * once-per-day work: it resets the challenge flags and picks random challenge levels from the word
 * lists. It also disables online buttons when there is no network. Button handlers open panels,
 * load the level scene with league settings stored in PlayerPrefs, or pass league requests to
 * another object through SendMessage. Nearly all state lives in PlayerPrefs keys that other scenes
 * share by name.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Backtory.Core.Public;
using Backtory.Core;

public class escManager : MonoBehaviour
{
    /// <summary>
    /// Compared with the saved pLastBundle in Start, so the rate panel appears once for each
    /// increase of this value.
    /// </summary>
    public int bundleVersion;
    public int lastBundle;


    /// <summary>
    /// One text asset per arena, with one level per line. levelCount and levelNumber are written by
    /// index in the same loop, so each needs at least as many entries as this list.
    /// </summary>
    public List<TextAsset> allWordsText;


    string[] curWordText;

    public List<int> levelCount;


    public List<GameObject> levelIcons;
    public List<GameObject> levelIconsText;

    public GameObject dailyChallangeIcon;
    public GameObject dailyChallangePanel;

    public GameObject leagueIcon;
    public GameObject messagePanel;
    public GameObject messageText;
    public GameObject ChmMssagePanel;
    public GameObject ChMessageText;
    public GameObject leaderboardIcon;
    public GameObject errorText1;
    public GameObject errorText2;

    public GameObject leaguePanel;
    public GameObject loginPanel;
    public GameObject registerPanel;
    public int currentDay;
    public int lastDay;

    public List<int> levelNumber;
    /// <summary>
    /// Built by appending. For example, picks 40 and 112 give "40-112-", with a trailing dash.
    /// </summary>
    public string levelNumberString;

    /// <summary>
    /// Arena progress values are added onto this field's starting value. The result is saved as
    /// pTotalLevelOnlocked, which later gates the challenge and the league.
    /// </summary>
    public int totalLevelOnlocked;
    public int startLeague;

    public GameObject ratePanel;
    public int rateShowCount;
    public int RateLoop;

    public GameObject backtoryManager;
    public GameObject lorbeToManager;
    public GameObject panelBlur1;
    public GameObject panelBlur2;
    public GameObject panelBlur3;
    public GameObject panelBlur1Text;
    public GameObject panelBlurButton1;

    public GameObject logOutButton;
    public GameObject shakerPanel;
    public GameObject messagerText;

    public GameObject menuPanel;

    public GameObject MainCanvas;
    public GameObject startCanvas;
    public GameObject sOtherPanel;
    public GameObject Exiter;
    /// <summary>
    /// Counts Escape releases. The first release shows the exit prompt and the second quits.
    /// </summary>
    public int exitCounter;
    public GameObject lorbeToManag;

    private void OnEnable()
    {
        PlayerPrefs.SetInt("pAchiveprepare", 0);
        // The value 10 triggers the help overlay. Replacing it with 1 keeps the overlay from
        // showing on later enables.
        if (PlayerPrefs.GetInt("pLmanagerHelp") == 10)
        {
            panelBlur1.SetActive(true);
            panelBlur2.SetActive(true);
            panelBlur3.SetActive(true);
            panelBlur1Text.SetActive(true);
            panelBlurButton1.SetActive(true);
            PlayerPrefs.SetInt("pLmanagerHelp", 1);
        }
        chekOn();
    }

    /// <summary>
    /// Whites out icon i and turns its label orange when arena i+1 is open. An arena counts as open
    /// if its saved progress is at least 1 or if pscore reaches its required value. The two checks
    /// are independent, so either one is enough. Index 0 is never changed here, and nothing in this
    /// method greys an icon again.
    /// </summary>
    public void chekOn() {

        if (PlayerPrefs.GetInt("plastLevelOnlockedA2") >= 1)
        {
            
            levelIcons[1].GetComponent<Image>().color = Color.white;
            levelIconsText[1].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("plastLevelOnlockedA3") >= 1)
        {

            levelIcons[2].GetComponent<Image>().color = Color.white;
            levelIconsText[2].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("plastLevelOnlockedA4") >= 1)
        {

            levelIcons[3].GetComponent<Image>().color = Color.white;
            levelIconsText[3].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("plastLevelOnlockedA5") >= 1)
        {

            levelIcons[4].GetComponent<Image>().color = Color.white;
            levelIconsText[4].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("plastLevelOnlockedA6") >= 1)
        {

            levelIcons[5].GetComponent<Image>().color = Color.white;
            levelIconsText[5].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("plastLevelOnlockedA7") >= 1)
        {

            levelIcons[6].GetComponent<Image>().color = Color.white;
            levelIconsText[6].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        // A required-score key that was never saved reads as 0, so in that case the icon is
        // coloured whenever pscore is 0 or more.
        if (PlayerPrefs.GetInt("pscore") >= PlayerPrefs.GetInt("pArenaTwoReqCoin"))
        {
            levelIcons[1].GetComponent<Image>().color = Color.white;
            levelIconsText[1].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("pscore") >= PlayerPrefs.GetInt("pArenaThreeReqCoin"))
        {

            levelIcons[2].GetComponent<Image>().color = Color.white;
            levelIconsText[2].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("pscore") >= PlayerPrefs.GetInt("pArenaFourReqCoin"))
        {

            levelIcons[3].GetComponent<Image>().color = Color.white;
            levelIconsText[3].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("pscore") >= PlayerPrefs.GetInt("pArenaFiveReqCoin"))
        {

            levelIcons[4].GetComponent<Image>().color = Color.white;
            levelIconsText[4].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("pscore") >= PlayerPrefs.GetInt("pArenaSixReqCoin"))
        {

            levelIcons[5].GetComponent<Image>().color = Color.white;
            levelIconsText[5].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
        if (PlayerPrefs.GetInt("pscore") >= PlayerPrefs.GetInt("pArenaSevenReqCoin"))
        {

            levelIcons[6].GetComponent<Image>().color = Color.white;
            levelIconsText[6].GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
        }
    }



    void Start()
    {
        // Reads the progress of arenas A1 to A7. Each saved value is added in turn.
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA1");
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA2");
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA3");
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA4");
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA5");
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA6");
        totalLevelOnlocked = totalLevelOnlocked + PlayerPrefs.GetInt("plastLevelOnlockedA7");
        PlayerPrefs.SetInt("pTotalLevelOnlocked", totalLevelOnlocked);


        lastDay = PlayerPrefs.GetInt("pLastDay");
        // Compared with pLastDay, this changes on the first launch of each local date. Launching
        // at 23:59 and again at 00:01 counts as a new day.
        currentDay = (System.DateTime.Now - System.DateTime.MinValue).Days;
        // For a new day it shows the shaker panel, marks the challenge as not done, clears its
        // unlocked level and draws new challenge levels. The day is saved in the same block, so
        // this runs once per date.
        if (currentDay != lastDay)
        {
            print("work shaker");
            shakerPanel.SetActive(true);
            PlayerPrefs.SetInt("pLastDay", currentDay);
            PlayerPrefs.SetInt("pChallangeEnd", 0);
            PlayerPrefs.SetInt("pLastUnlocChallangeLevel", 0);
            creatChallangeJavab();
        }
        // When offline at startup, the league and leaderboard buttons are disabled and greyed.
        // Nothing here enables them again if the network comes back.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            leagueIcon.GetComponent<Button>().enabled = false;
            leagueIcon.GetComponent<Image>().color = Color.gray;
            leaderboardIcon.GetComponent<Button>().enabled = false;
            leaderboardIcon.GetComponent<Image>().color = Color.gray;
            errorText1.SetActive(true);
        }

        lastBundle = PlayerPrefs.GetInt("pLastBundle");
        // Both conditions must hold. For example, bundleVersion 5 with 4 saved and 20 total levels
        // shows the panel and saves 5. With only 14 levels the panel stays hidden and nothing is
        // saved.
        if (lastBundle < bundleVersion && totalLevelOnlocked > 14)
        {
            ratePanel.SetActive(true);
            PlayerPrefs.SetInt("pLastBundle", bundleVersion);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // GetKeyUp is true only in the frame the key is released, so each press counts once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Exiter.SetActive(true);
            exitCounter++;
            if (exitCounter > 1)
            {
                Application.Quit();
                Debug.Log(" exit game");
            }
        }
    }




    public void creatChallangeJavab()
    {
        print("worked creatChallangeJavab");
        // For arena i, stores the number of lines in its word list, then draws a level with the
        // integer Random.Range(15, count - 5), whose upper bound is exclusive. For example, 120
        // lines give a level from 15 to 114.
        for (int i = 0; i < allWordsText.Count; i++)
        {
            curWordText = allWordsText[i].text.Split(new char[] { '\n' });
            levelCount[i] = curWordText.Length;

            levelNumber[i] = UnityEngine.Random.Range(15, levelCount[i] - 5);
            levelNumberString = levelNumberString + levelNumber[i];
            levelNumberString = levelNumberString + "-";
        }
        // All picks are saved together as one dash-separated string under pLevelNumberChalange.
        PlayerPrefs.SetString("pLevelNumberChalange", levelNumberString);
    }



    /// <summary>
    /// The challenge opens only if it is not yet finished today and more than 29 levels are
    /// unlocked. pChallangeEnd is 0 when unfinished, and Start resets it on a new day. Otherwise a
    /// message panel shows which condition stopped it.
    /// </summary>
    public void dailyChekerFunc()
    {
        if (PlayerPrefs.GetInt("pChallangeEnd") == 0)
        {
            if (PlayerPrefs.GetInt("pTotalLevelOnlocked") > 29)
            {
                dailyChallangePanel.SetActive(true);
            }
            else
            {
                messagePanel.SetActive(true);
                messageText.GetComponent<Text>().text = "چالش روزانه پس از رد کردن 30 مرحله از بازي، برای شما فعال خواهد شد!";
            }
        }
        else
        {
            messagePanel.SetActive(true);
            messageText.GetComponent<Text>().text = "روزانه یک بار میتوانید در این چالش شرکت کنید!";
        }
    }

    /// <summary>
    /// When pLeagueLevel is above 1, the saved next league level and arena become the current ones.
    /// At 1, which startLeagueFunc sets, the randomly chosen level already stored is kept. Then the
    /// game type is saved and level_01 loads.
    /// </summary>
    public void leagueLevels() {

        if (PlayerPrefs.GetInt("pLeagueLevel")>1)
        {
            int LArena = PlayerPrefs.GetInt("pLeagueArenaNum");
            int LGame = PlayerPrefs.GetInt("pLeagueNextLevel");
            PlayerPrefs.SetInt("pCurrentLevel", LGame);
            PlayerPrefs.SetInt("pArenaNum", LArena);
        }
        
        PlayerPrefs.SetInt(" pGameType", 2);
        SceneManager.LoadScene("level_01");
    }

  
    /// <summary>
    /// Requires more than 74 unlocked levels. After opening the panel and possibly choosing the
    /// first league level, it asks backtoryManager to send the leaderboard only while pLeagueState
    /// is 1, then always asks for the top players. Both requests pass 4 through SendMessage, which
    /// looks up the method by name on that object's components.
    /// </summary>
    public void leagueChekerFunc()
    {
        if (PlayerPrefs.GetInt("pTotalLevelOnlocked")> 74)
        {
            leaguePanel.SetActive(true);
            startLeagueFunc();

            if (PlayerPrefs.GetInt("pLeagueState") == 1)
            {
                backtoryManager.SendMessage("onSendLeaderboard", 4);
            }
            backtoryManager.SendMessage("onGetTopPlayers", 4);
            
        }
        else
        {
            messagePanel.SetActive(true);
            messageText.GetComponent<Text>().text = "لیگ آنلاین پس از رد کردن 75 مرحله از بازی، برای شما فعال خواهد شد!";
        }
        
    }
    /// <summary>
    /// When not logged in, it shows the login and register panels and asks backtoryManager to run
    /// requestReset. When logged in, on the first start of an active league it picks a level from
    /// 10 to levelCount[0] - 1 in arena 1 and sets pStartLeagu so this happens only once.
    /// </summary>
    public void startLeagueFunc() {
        if (PlayerPrefs.GetInt("isBacktoryLogin") == 0)
        {
            loginPanel.SetActive(true);
            registerPanel.SetActive(true);
            backtoryManager.SendMessage("requestReset");
        }
        else
        {
            leaguePanel.SetActive(true);
            startLeague = PlayerPrefs.GetInt("pStartLeagu");
            if (startLeague==0 && PlayerPrefs.GetInt("pLeagueState") == 1)
            {
             // levelCount[0] is refreshed only by creatChallangeJavab. On launches where that did
             // not run, it holds whatever value was serialized.
             int curLevel = UnityEngine.Random.Range(10, levelCount[0]);
             PlayerPrefs.SetInt("pCurrentLevel", curLevel);
             PlayerPrefs.SetInt("pArenaNum", 1);
             PlayerPrefs.SetInt("pLeagueLevel", 1);
             PlayerPrefs.SetInt("pStartLeagu", 1);
            }
            
        }
        
    }

    /// <summary>
    /// Sends the counter name to the setUserCount cloud function in the background. Only the server
    /// message is logged on success, and failures are ignored.
    /// </summary>
    public void setCountUser(string countName)
    {

        CounterRequest request = new CounterRequest(countName);
        BacktoryCloudcode.RunInBackground<CounterResponse>("setUserCount", request, (IBacktoryResponse<CounterResponse> backtoryResponse) =>
        {
           
            if (backtoryResponse.Successful)
            {
                CounterResponse response = backtoryResponse.Body;
                Debug.Log(response.message);
            }
        });
    }


    /// <summary>
    /// Adds one to a saved open counter chosen by typer. Values 1 to 6 map to shop, about,
    /// achievements, leaderboard, challenge and league, and any other value changes nothing.
    /// </summary>
    public void panelOpend(int typer) {
        if (typer==1)
        {
            int openShop = PlayerPrefs.GetInt("pShopOpenCount");
            openShop = openShop + 1;
            PlayerPrefs.SetInt("pShopOpenCount",openShop);
        }

        if (typer == 2)
        {
            int openAbout = PlayerPrefs.GetInt("pAboutOpenCount");
            openAbout = openAbout + 1;
            PlayerPrefs.SetInt("pAboutOpenCount", openAbout);
        }
        if (typer == 3)
        {
            int openAchive = PlayerPrefs.GetInt("pAchiveOpenCount");
            openAchive = openAchive + 1;
            PlayerPrefs.SetInt("pAchiveOpenCount", openAchive);
        }
        if (typer == 4)
        {
            int openLeader = PlayerPrefs.GetInt("pLeaderOpenCount");
            openLeader = openLeader + 1;
            PlayerPrefs.SetInt("pLeaderOpenCount", openLeader);
        }
        if (typer == 5)
        {
            int openChaleng = PlayerPrefs.GetInt("pChalengOpenCount");
            openChaleng = openChaleng + 1;
            PlayerPrefs.SetInt("pChalengOpenCount", openChaleng);
        }
        if (typer == 6)
        {
            int openLeague = PlayerPrefs.GetInt("pLeagueOpenCount");
            openLeague = openLeague + 1;
            PlayerPrefs.SetInt("pLeagueOpenCount", openLeague);
        }
    }

    /// <summary>
    /// Request body for setUserCount. It holds only the counter name.
    /// </summary>
    public class CounterRequest
    {
        public CounterRequest(string counter)
        {
            Counter = counter;
        }
        public string Counter { get; set; }
    }

    /// <summary>
    /// Reply body of setUserCount. The parameterless constructor allows it to be created before
    /// message is set.
    /// </summary>
    public class CounterResponse
    {
        public string message { get; set; }
        public CounterResponse()
        {
        }
    }
}
