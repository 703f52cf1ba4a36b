/*
 * Drives one entry in an achievement list. Start loads the player's saved statistics from
 * PlayerPrefs, and chekItem compares the one chosen by achiveType with achiveAmount. A reached,
 * unclaimed goal enables and highlights the reward button, moves the entry to the top and bumps a
 * shared pending counter; a claimed one is relabelled, tinted green and moved to the bottom.
 * getReward records claims as dash-terminated indexes in the pAchiveList string, which
 * achiveIndexCheker scans. Every item reads and writes the same preference keys, so the pending
 * counter and the claim list are shared by all entries.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Backtory.Core.DataModel;





public class achiveItem : MonoBehaviour {

    //Achive Inf
    public int achiveIndex;
    public string achiveDescription;
    /// <summary>
    /// Selects which statistic chekItem tests: 1 score, 2 coins, 3 unlocked season, 4 total levels,
    /// 5 ChalengEndCount, 6 all league placings, 7 to 9 InLeague1 to InLeague3, 10 invites, 11
    /// purchases, 12 the pJoinTelegram value, 13 claimed achievements, 14 userLevel, and 15 to 19
    /// freeDorostCount, videoDorostCount, sumDorostCount, oneDorostCount and qalatCount in that
    /// order. Any other value leaves the item untouched.
    /// </summary>
    public int achiveType;
    /// <summary>
    /// A goal counts as reached when the chosen statistic is greater than or equal to this
    /// threshold. PlayerPrefs.GetInt returns 0 for a missing key, so a threshold of 0 is met on a
    /// fresh install.
    /// </summary>
    public int achiveAmount;
    /// <summary>
    /// Added to the saved score (pscore) when getReward runs, and shown followed by a plus sign.
    /// </summary>
    public int rewardAmount;
    /// <summary>
    /// Claimed achievement indexes, each followed by a dash, e.g. "3-7-". The trailing dash makes
    /// Split yield an empty last element.
    /// </summary>
    public string achiveList;
    public GameObject rewardButton;
    public GameObject rewardButtonText;
    public GameObject AchiveDescText;
    public GameObject AchiveindedText;
    public GameObject rewardText;
    /// <summary>
    /// Element count of the split claim list, including the trailing empty element.
    /// </summary>
    public int achiveComplet;
    /// <summary>
    /// Shared pending-reward counter read from pAchiveprepare. Each item that finds a reached,
    /// unclaimed goal adds one and saves it back, so the total accumulates across all items.
    /// </summary>
    public int achiveprepare;
    /// <summary>
    /// Number of claimed achievements: for "3-7-", Split gives three elements, and subtracting one
    /// for the empty tail leaves 2.
    /// </summary>
    public int achiveFullCount;
    /// <summary>
    /// Text object that displays the pending counter.
    /// </summary>
    public GameObject notificAchive;


    //get user inf from base
    public int currentCoin;
    public int currentScore;
    public int freeHelpCount;
    public int refreshHelpCount;
    public int lastLevelA1;
    public int lastLevelA2;
    public int lastLevelA3;
    public int lastLevelA4;
    public int lastLevelA5;
    public int lastLevelA6;
    public int lastLevelA7;
    public int totallevel;
    public int InLeague1;
    public int InLeague2;
    public int InLeague3;
    public int InLeague4;
    public int InLeague5;
    public int ChalengEndCount;
    public int topInLeague;
    public int buyCount;
    public int inviteCount;
    /// <summary>
    /// Highest season whose last unlocked level is at least 1, falling back to 1; set in Start.
    /// </summary>
    public int seasonOnlock;
    public int joinTelegram;
    public int userLevel;

    public int freeDorostCount;
    public int videoDorostCount;
    public int sumDorostCount;
    public int oneDorostCount;
    public int qalatCount;

    /// <summary>
    /// Prefab spawned as a short-lived popup under the typoParent object when a reward is taken.
    /// </summary>
    public GameObject pop;
    /// <summary>
    /// Receives an onSendUserData message after a claim when isBacktoryLogin is 1.
    /// </summary>
    public GameObject backtoryManager1;
   

	// Use this for initialization
	void Start () {

        // join telegram
        joinTelegram = PlayerPrefs.GetInt("pJoinTelegram");



        // The labels are filled before any check, so the entry shows its text even when its goal
        // is not reached.
        AchiveDescText.GetComponent<Text>().text = achiveDescription;
        AchiveindedText.GetComponent<Text>().text = achiveIndex.ToString();
        rewardText.GetComponent<Text>().text = rewardAmount.ToString() + "+";

        // The claim list is cached here, and achiveIndexCheker splits this cached copy, so it must
        // be loaded before chekItem runs.
        achiveList = PlayerPrefs.GetString("pAchiveList");
        string[] rewardAchivList = achiveList.Split('-');
        achiveFullCount = rewardAchivList.Length - 1;

        currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
        currentScore = PlayerPrefs.GetInt("pscore");
        freeHelpCount = PlayerPrefs.GetInt("pFreeHelpCount");
        refreshHelpCount = PlayerPrefs.GetInt("pRefreshHelpCount");
        lastLevelA1 = PlayerPrefs.GetInt("plastLevelOnlockedA1");
        lastLevelA2 = PlayerPrefs.GetInt("plastLevelOnlockedA2");
        lastLevelA3 = PlayerPrefs.GetInt("plastLevelOnlockedA3");
        lastLevelA4 = PlayerPrefs.GetInt("plastLevelOnlockedA4");
        lastLevelA5 = PlayerPrefs.GetInt("plastLevelOnlockedA5");
        lastLevelA6 = PlayerPrefs.GetInt("plastLevelOnlockedA6");
        lastLevelA7 = PlayerPrefs.GetInt("plastLevelOnlockedA7");

        // Seasons are checked from 7 downward, so the first match is the highest. For example, A3
        // = 2 with A4 to A7 at 0 gives 3, and all zeros give 1.
        if (lastLevelA7 >= 1)
        {
            seasonOnlock = 7;
        }
        else
                    if (lastLevelA6 >= 1)
        {
            seasonOnlock = 6;
        }
        else
                    if (lastLevelA5 >= 1)
        {
            seasonOnlock = 5;
        }
        else
                    if (lastLevelA4 >= 1)
        {
            seasonOnlock = 4;
        }
        else
                    if (lastLevelA3 >= 1)
        {
            seasonOnlock = 3;
        }
        else
                    if (lastLevelA2 >= 1)
        {
            seasonOnlock = 2;
        }
        else
        {
            seasonOnlock = 1;
        }


        // Sum of the last unlocked levels over all seven seasons; e.g. 10 and 4 with the rest at 0
        // gives 14.
        totallevel = lastLevelA1 + lastLevelA2 + lastLevelA3 + lastLevelA4 + lastLevelA5 + lastLevelA6 + lastLevelA7;

        InLeague1 = PlayerPrefs.GetInt("pFirstInLeague");
        InLeague2 = PlayerPrefs.GetInt("pSecondInLeague");
        InLeague3 = PlayerPrefs.GetInt("pThirdInLeague");
        InLeague4 = PlayerPrefs.GetInt("pFourInLeague");
        InLeague5 = PlayerPrefs.GetInt("pFiveInLeague");
        ChalengEndCount = PlayerPrefs.GetInt("pChalengEndCount");
        // Total league placings across all five positions, used by type 6.
        topInLeague = InLeague1 + InLeague2 + InLeague3 + InLeague4 + InLeague5;

        buyCount = PlayerPrefs.GetInt("pBuyCount", 0);
        inviteCount = PlayerPrefs.GetInt("pInviteCount");

        // Adds league placings, finished challenges and claimed achievements; e.g. 2 placings, 3
        // challenges and the list "1-4-" (2 claims) give 7. Claiming a reward therefore raises
        // userLevel for type 14 the next time Start runs.
        userLevel = InLeague1 + InLeague2 + InLeague3 + InLeague4 + InLeague5 + ChalengEndCount + achiveFullCount;

        freeDorostCount = PlayerPrefs.GetInt("pFreeDorostCount");
        videoDorostCount = PlayerPrefs.GetInt("pVideoDorostCount");
        sumDorostCount = PlayerPrefs.GetInt("pSumDorostCount");
        oneDorostCount = PlayerPrefs.GetInt("pOneDorostCount");
        qalatCount = PlayerPrefs.GetInt("pQalatCount");


        // Runs last because every case in chekItem compares a field loaded above.
        chekItem();


	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Sets this item's visual state from the cached statistics. A goal not yet reached changes
    /// nothing, so the button keeps whatever state the scene gave it.
    /// </summary>
    public void chekItem()
    {

        // Re-read on each call, so increments saved by other items' checks are carried forward.
        achiveprepare = PlayerPrefs.GetInt("pAchiveprepare");
        switch (achiveType)
        {

            case 1:

                if(currentScore >= achiveAmount)
                {

                    // A result of 1 means this index is not in the claim list; any other result is
                    // handled as already claimed.
                    if (achiveIndexCheker() == 1)
                    {
                        // Enabling and whitening the button marks the reward as ready, and
                        // SetAsFirstSibling lifts the entry to the top of its layout parent.
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                         // Saved at once so the next item's check starts from the updated count.
                         achiveprepare++;
                         PlayerPrefs.SetInt("pAchiveprepare",achiveprepare);
                    }
                    else
                    {

                        // Claimed entries get a fixed label, sink to the bottom of the list and
                        // turn green.
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
                

                break;


            case 2:

                 if(currentCoin >= achiveAmount)
                {

                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                    achiveprepare++;
                    PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                    this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }

                break;

            case 3:
                // Season goals compare the highest unlocked season number, not a count of levels.
                if (seasonOnlock >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
             

                break;

            case 4:
                if (totallevel >= achiveAmount)
                {

                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }

                break;

            case 5:

                if (ChalengEndCount >= achiveAmount)
                {

                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
                
                break;


            case 6:
                if (topInLeague >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();


                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {

                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }

                break;

            case 7:

                if (InLeague1 >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
              
                break;

            case 8:

                if (InLeague2 >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }

                break;

            case 9:

                
                if (InLeague3 >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
               
                break;

            case 10:

                if (inviteCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;
                        this.GetComponent<RectTransform>().SetAsFirstSibling();

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
              

                break;



            case 11:

                if (buyCount >= achiveAmount)
                {

                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
              
                break;

            case 12:

                // Compares the value read from pJoinTelegram in Start with the threshold.
                if (joinTelegram >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
                
                break;


            case 13:

                // Counts only claims recorded before Start ran; getReward does not update
                // achiveFullCount, so a claim made during the session is counted the next time the
                // item starts.
                if (achiveFullCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
                
                break;

            case 14:

                if (userLevel >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
               
                break;

            case 15:

                if (freeDorostCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
               

                break;

            case 16:

                if (videoDorostCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
              

                break;

            case 17:

                if (sumDorostCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
              
                break;

            case 18:

                if (oneDorostCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                }
                break;

            case 19:

                if (qalatCount >= achiveAmount)
                {
                    if (achiveIndexCheker() == 1)
                    {
                        rewardButton.GetComponent<Button>().enabled = true;
                        rewardButton.GetComponent<Image>().color = Color.white;

                        achiveprepare++;
                        PlayerPrefs.SetInt("pAchiveprepare", achiveprepare);

                        this.GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                    else
                    {
                        rewardButtonText.GetComponent<Text>().text = "دریافت شده";
                        this.GetComponent<RectTransform>().SetAsLastSibling();
                        rewardButton.GetComponent<Image>().color = Color.green;
                    }
                    }
                    break;

        }

      
        // When no rewards are pending, the badge text is left as it was.
        if (achiveprepare > 0)
        {
            notificAchive.GetComponent<Text>().text = achiveprepare.ToString();
        }
        
     }


    /// <summary>
    /// Scans the cached achiveList for this item's index. It returns 1 when the index is absent and
    /// 2 when it is present. With "3-7-", the parts are 3, 7 and an empty string: index 5
    /// mismatches all three and returns 1, while index 7 mismatches only two and returns 2.
    /// </summary>
    public int achiveIndexCheker()
    {

        string[] rewardAchivList = achiveList.Split('-');

        achiveComplet = rewardAchivList.Length;

        // Stores the element count, trailing empty element included.
        PlayerPrefs.SetInt("PachiveComplet",achiveComplet);

        
        int achiveCount = 0;
        if (achiveComplet > 0)
        {
            for (int i = 0; i < achiveComplet; i++)
            {
                int ac = 0;
                
                // An element that does not parse, such as the empty tail, leaves ac at 0.
                Int32.TryParse(rewardAchivList[i], out ac);
                if (ac != achiveIndex)
                {
                    achiveCount++;
                }
            }


            // Only a mismatch on every element means the index was never claimed.
            if (achiveCount == achiveComplet)
            {
                return 1; //new reward can reseverd

            }
            else
            {
                return 2; // this reward reseved berfore
            }
        }
        else
        {

            //initiate
            return 3;
        }
            
        
    }

    /// <summary>
    /// Claims this item's reward. It records the index in the shared claim list, adds rewardAmount
    /// to the saved score, messages backtoryManager1 when logged in, shows a popup and moves the
    /// entry to its claimed look.
    /// </summary>
    public void getReward()
    {
        // Reloads the list from PlayerPrefs rather than using the cached copy, so claims made by
        // other items since Start are kept; e.g. "3-" becomes "3-7-" for index 7.
        achiveList = PlayerPrefs.GetString("pAchiveList");
        achiveList = achiveList + this.achiveIndex.ToString() + "-";
        Debug.Log(this.achiveType);
        currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
        currentScore = PlayerPrefs.GetInt("pscore");
        // For example, a saved score of 120 with rewardAmount 50 becomes 170.
        currentScore = currentScore + this.rewardAmount;
        PlayerPrefs.SetInt("pscore", currentScore);
        PlayerPrefs.SetString("pAchiveList", achiveList);

            // SendMessage calls a method named onSendUserData on the components of
            // backtoryManager1. It is sent only when isBacktoryLogin is 1, and only after the
            // score and claim list are stored.
            if (PlayerPrefs.GetInt("isBacktoryLogin") == 1 )
            {
                backtoryManager1.SendMessage("onSendUserData");

            }

        // Disabling the button stops this entry from being claimed again through the same button.
        rewardButton.GetComponent<Image>().color = Color.gray;
        rewardButton.GetComponent<Button>().enabled = false;
        // typoParent is looked up by name on each claim; the popup is placed at its position,
        // parented to it and destroyed after 3 seconds.
        GameObject typoParent = GameObject.Find("typoParent");
        GameObject typo = Instantiate(pop, typoParent.transform.position, Quaternion.identity);
        typo.transform.SetParent(typoParent.transform);
        Destroy(typo, 3);
        // The entry then moves to the bottom and ends up green, the same look chekItem gives
        // claimed items. The green tint replaces the gray set above within the same call.
        this.GetComponent<RectTransform>().SetAsLastSibling();
        rewardButton.GetComponent<Image>().color = Color.green;
        switch (this.achiveType)
        {

            case 1:
                // buy Star
                break;


                // the rest of possible Type
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
               
                break;
        }

    }
}
