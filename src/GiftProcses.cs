/*
 * Counts a reward up on a UI Text, as score when typer is 0 or as coins when typer is 1, toward a
 * target supplied by the gameManager component. Start reads pending-gift flags from PlayerPrefs.
 * For a pending gift it shows a short-lived pop-up, and for coins it also plays the counter music.
 * Update ticks the value up; at the target it clears the flag, sets start to 0 on instSource's
 * coinStarInst and stops the music.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftProcses : MonoBehaviour
{

    /// <summary>
    /// 0 selects the score counter and 1 the coin counter; any other value does no counting and
    /// shows no pop-up.
    /// </summary>
    public int typer;
    public GameObject gameManager;
    public int level;
    public int scorePlus;
    public int coinPlus;
    public int giftScore;
    public int scoreStat;
    public int giftCoin;
    public int coinStat;
    public float timer;
    public float timeCounter;
    /// <summary>
    /// 0 takes the targets from gameManager, 1 uses a fixed 450 for both, and 2 turns off the
    /// pop-ups and the counting.
    /// </summary>
    public int gameType;
    public AudioClip coinCounterMusic;
    private AudioSource CCMusic;
    public GameObject instSource;

    public GameObject winPrefab;
    public GameObject parenPop;


    // Use this for initialization
    void Start()
    {

        level = gameManager.GetComponent<gameManager>().level;
        gameType = gameManager.GetComponent<gameManager>().gameType;


        if (typer == 1)
        {
            CCMusic = GetComponent<AudioSource>();
            CCMusic.clip = coinCounterMusic;
        }


        // The flags are read once here, and 1 marks a pending gift. Update sets them to 0 when the
        // count finishes but never writes them back to PlayerPrefs.
        scoreStat = PlayerPrefs.GetInt("pScoreStat");
        coinStat = PlayerPrefs.GetInt("pCoinStat");
        if (gameType != 2)
        {
            if (typer == 1 && coinStat == 1)
            {
                RewardPop();
                CCMusic.Play();
            }
            if (typer == 0 && scoreStat == 1)
            {
                RewardPop();
            }

        }




    }

    // Update is called once per frame
    void Update()
    {
        level = gameManager.GetComponent<gameManager>().level;
        gameType = gameManager.GetComponent<gameManager>().gameType;

        if (gameType == 0)
        {
            scorePlus = gameManager.GetComponent<gameManager>().scorePlus;
            coinPlus = gameManager.GetComponent<gameManager>().coinPlus;
        }
        else if (gameType == 1)
        {
            scorePlus = 450;
            coinPlus = 450;
        }
        if (gameType != 2)
        {
            if (typer == 0 && scoreStat == 1)
            {
                timer += Time.deltaTime;
                // Seconds per one-point step. With scorePlus 450 it is about 0.0022 s, so a 1/60 s
                // frame adds 7 points after truncation. A scorePlus of 0 gives infinity, and the
                // count never advances.
                timeCounter = 1.0f / scorePlus;

                if (timer > timeCounter)
                {
                    // Every interval that passed in this frame counts, up to scorePlus.
                    giftScore = Mathf.Min(scorePlus, giftScore + (int)(timer / timeCounter));
                    // Resetting to zero drops the fractional remainder of the interval.
                    timer = 0;
                    gameObject.GetComponent<Text>().text = (giftScore + " + ");
                    if (giftScore >= scorePlus)
                    {
                        scoreStat = 0;
                        instSource.GetComponent<coinStarInst>().start = 0;

                    }


                }
            }
            if (typer == 1 && coinStat == 1)
            {
                timer += Time.deltaTime;
                // The coin tick rate is also taken from scorePlus, while the cap is coinPlus.
                timeCounter = 1.0f / scorePlus;

                if (timer > timeCounter)
                {
                    giftCoin = Mathf.Min(coinPlus, giftCoin + (int)(timer / timeCounter));
                    timer = 0;
                    gameObject.GetComponent<Text>().text = (giftCoin + " + ");
                    if (giftCoin >= coinPlus)
                    {
                        coinStat = 0;
                        instSource.GetComponent<coinStarInst>().start = 0;
                        CCMusic.Stop();

                    }

                }
            }
        }



    }

    public void timerCount()
    {
        timer += Time.deltaTime;

        if (timer > timeCounter)
        {
            timer = 0;
        }
    }

    public void scoreStart()
    {
    }

    public void coinStart()
    {
    }

    public void RewardPop()
    {
        // The pop-up is parented to parenPop and placed at its local origin with z -1. It is
        // shrunk to 0.007 scale and destroyed after 2.5 seconds.
        GameObject popUp = Instantiate(winPrefab, parenPop.transform.position, Quaternion.identity);
        popUp.transform.localScale = new Vector3(0.007f, 0.007f, 0.007f);
        popUp.transform.SetParent(parenPop.transform);
        popUp.transform.localPosition = new Vector3(0, 0, -1);
        Destroy(popUp, 2.5f);

    }


}
