/*
 * Shows the player's coin total or score in a UI Text, read from PlayerPrefs. Start picks the
 * value by game type. While stat is 0, Update copies the stored values each frame; while stat is
 * 1, it steps the shown number toward the stored one on a timer. setCoinAndScore resyncs both
 * values at once.
 */
using UnityEngine;

using UnityEngine.UI;

public class textAnimat : MonoBehaviour
{
    public  int type; ///0=coin 1=score
    public  int currentCoin;   //total coin
    public  int score;
    public int stat;
    public int stat2;
    public float counter;

    public float timer = 0;
    public int gametype;

    void Start()
    {
        gametype = PlayerPrefs.GetInt(" pGameType");
        currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
        if (gametype != 2) 
        {
            score = PlayerPrefs.GetInt("pscore");
        }
        else
        { //2 == taanomeXo
            score = PlayerPrefs.GetInt("pLeagueLevel");
        }
        
        if (gametype == 0) {
            counter = 0.25f; //coincounter
        }
        if (gametype == 1) {
            counter = 1.05f;

        }
        if (type == 1)
        {
            GetComponent<Text>().text = score.ToString();

        }
        if (type == 0)
        {
            GetComponent<Text>().text = currentCoin.ToString();
        }
    }
    // Update is called once per frame
    void Update()
    {

        // With stat 0 both values follow PlayerPrefs each frame, so the text jumps straight to the
        // stored totals.
        if (stat == 0)
        {
            currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
            score = PlayerPrefs.GetInt("pscore");
           
        }


        if (stat == 1)
        {
            
            if (type == 0)
            {
                // Each pass adds this frame's deltaTime to timer, so a larger gap fills timer
                // faster: with 10 coins to go and deltaTime 0.02, timer gains 0.2 in one frame,
                // and once it passes counter currentCoin rises by one and timer resets.
                for (int i = currentCoin; i < PlayerPrefs.GetInt("pcurrentCoin"); i++)
                {
                    timer += Time.deltaTime;
                    if (timer > counter)
                    {
                        currentCoin++;
                        timer = 0;
                    }
                    // True on the loop's last pass, so pCoinStat is set to 0 in every frame where
                    // the shown total is still below the stored one.
                    if (i == (PlayerPrefs.GetInt("pcurrentCoin") - 1))
                    {
                        PlayerPrefs.SetInt("pCoinStat", 0);
                    }
                }
            }
            else if (type == 1)
            {
                for (int i =score; i < PlayerPrefs.GetInt("pscore"); i++)
                {
                    timer += Time.deltaTime;
                    if (timer > counter)
                    {
                        score = score + 1;
                        timer = 0;
                    }
                    if (i == (PlayerPrefs.GetInt("pscore") - 1))
                    {
                        PlayerPrefs.SetInt("pScoreStat", 0);
                    }
                }
            }
        }
        
        // For game type 2, Update leaves the text as Start set it, showing the league level.
        if (gametype != 2)  //2 == taanomeXo
        {
            if (type == 1)
            {
                GetComponent<Text>().text = score.ToString();
            }
            if (type == 0)
            {
                GetComponent<Text>().text = currentCoin.ToString();
            }
        }
    }
    public void setCoinAndScore()
    {
        currentCoin = PlayerPrefs.GetInt("pcurrentCoin");
        score = PlayerPrefs.GetInt("pscore");
        if (type == 1)
        {
            GetComponent<Text>().text = score.ToString();
        }
        if (type == 0)
        {
            GetComponent<Text>().text = currentCoin.ToString();
        }
    }

}//end main
