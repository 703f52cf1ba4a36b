using UnityEngine;

/// <summary>
/// Gives the first run its starting data: arena 1 level 1 open and paid as the gift level, the
/// score each later arena needs, sound on and the hub tutorial due. pFTimeLoad marks it done;
/// LorbeTo.onLogOut clears that key so the next start gives the data again.
/// </summary>
public class StratData : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("pFTimeLoad") == 0)
        {
            PlayerPrefs.SetInt("plastLevelOnlockedA1", 1);
            PlayerPrefs.SetInt("pgiftLevelA1", 1);
            PlayerPrefs.SetInt("pArenaTwoReqCoin", 250);
            PlayerPrefs.SetInt("pArenaThreeReqCoin", 700);
            PlayerPrefs.SetInt("pArenaFourReqCoin", 1400);
            PlayerPrefs.SetInt("pArenaFiveReqCoin", 2300);
            PlayerPrefs.SetInt("pArenaSixReqCoin", 3400);
            PlayerPrefs.SetInt("pArenaSevenReqCoin", 4700);
            PlayerPrefs.SetInt("pSoundStat", 1);
            PlayerPrefs.SetInt("pLmanagerHelp", 10);
            PlayerPrefs.SetInt("pFTimeLoad", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
