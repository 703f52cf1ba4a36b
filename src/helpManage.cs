/*
 * Shows one page from helpPage when enabled, choosing it by gameType, arenaNumber and
 * currentLevel, and blocks swiping on the gManager object. Every enable sends the block message,
 * and in this class only sendEnableSwipe restores swiping. Daily-mode help uses a persisted
 * counter, so a daily level's page shows only while that level is the one after the stored count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class helpManage : MonoBehaviour
{

    public List<GameObject> helpPage;
    public GameObject gManager;

    public int lastLevelA;
    public int currentLevel;
    public int arenaNumber;
    public int gameType;

    void OnEnable()
    {
        gManager.SendMessage("disableSwipe");
    }

    // Use this for initialization
    void Start()
    {
        if (gameType == 0)
        {
            switch (arenaNumber)
            {
                // Arena 1 maps levels 1 to 5 onto pages 1, 7, 8, 9 and 10; any other level shows
                // nothing.
                case 1:
                    if (currentLevel == 1)
                    {
                        helpPage[1].SetActive(true);
                    }
                    if (currentLevel == 2)
                    {
                        helpPage[7].SetActive(true);
                    }
                    if (currentLevel == 3)
                    {
                        helpPage[8].SetActive(true);
                    }
                    if (currentLevel == 4)
                    {
                        helpPage[9].SetActive(true);
                    }
                    if (currentLevel == 5)
                    {
                        helpPage[10].SetActive(true);
                    }

                    break;
                // Arenas 2 to 6 use the page whose index equals the arena number, and arena 7 uses
                // page 11; any other arena shows no page.
                case 2:

                    helpPage[arenaNumber].SetActive(true);
                    break;
                case 3:
                    helpPage[arenaNumber].SetActive(true);
                    break;
                case 4:

                    helpPage[arenaNumber].SetActive(true);
                    break;
                case 5:
                    helpPage[arenaNumber].SetActive(true);
                    break;
                case 6:

                    helpPage[arenaNumber].SetActive(true);
                    break;
                case 7:
                    helpPage[11].SetActive(true);
                    break;



            }
        }
        if (gameType == 1)
        {
            // A missing key reads as 0, so at first only level 1 shows help. With a stored 2, only
            // level 3 shows page 3.
            int dailyCounter = PlayerPrefs.GetInt("pDailyHelpCount");
            if (currentLevel == dailyCounter + 1)
            {
                helpPage[currentLevel].SetActive(true);
            }


        }
    }

    /// <summary>
    /// Raising the stored count moves the daily help on to the next level.
    /// </summary>
    public void addDailyCounter()
    {
        int dailyCounter = PlayerPrefs.GetInt("pDailyHelpCount");
        dailyCounter++;
        PlayerPrefs.SetInt("pDailyHelpCount", dailyCounter);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void sendEnableSwipe()
    {
        gManager.SendMessage("enableSwipe");
    }
}
