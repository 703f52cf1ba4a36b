/*
 * Awards coins for visiting external pages and shows a text advertisement served by a Backtory
 * cloud function. On enable it reads saved progress from PlayerPrefs and requests the ad at the
 * stored index. It also shows the reward buttons whose tasks are still open, and offers the
 * channel button again on each new calendar day. Each button handler adds its reward through
 * addcoin, saves a flag that keeps the button hidden on later enables, and opens a link. The ad
 * button moves the shared index forward through setAdText, and that callback saves the new index
 * for the next enable.
 */
using UnityEngine;
using Backtory.Core.Public;
using Backtory.Core;
using UnityEngine.UI;

public class FreeCoinManager : MonoBehaviour
{
    /// <summary>
    /// Day numbers counted from DateTime.MinValue. lastDay is loaded from pLastDayF and compared
    /// with currentDay to detect a new calendar day.
    /// </summary>
    public  int lastDay;
    public  int currentDay;
    public int lastMonth;
    public int currentMount;

    public GameObject telChanelButton;
    public GameObject telGroupButton;
    public GameObject rateButton;
    public GameObject instagramButton;
    public GameObject adTextButton;
    public GameObject pingPongButton;
    public GameObject KDButton;
    public GameObject adTextMessage;
    public string linkAd;
    /// <summary>
    /// Values 0 and 1 keep the channel button offered. 2 is written by bTelegramChannel and hides
    /// the button until the day changes.
    /// </summary>
    public int telChState;
    /// <summary>
    /// Index of the ad text to fetch. It is saved as pCurIndex and is increased only inside the
    /// setAdText callback.
    /// </summary>
    public int curIndex;

    void OnEnable()
    {
        curIndex = PlayerPrefs.GetInt("pCurIndex");
        Debug.Log("curIndex adText = " + curIndex);
        // The request runs in the background, so the ad button and its text are filled in later by
        // the callback, not before OnEnable returns.
        getAdText(curIndex);

        lastDay = PlayerPrefs.GetInt("pLastDayF");
        // Counts whole days since 1 January of year 1 in local time, so the value changes at local
        // midnight. Two calls on the same date give the same number whatever the hour.
        currentDay = (System.DateTime.Now - System.DateTime.MinValue).Days;

        telChState = PlayerPrefs.GetInt("pTelChState");

        // On a new day the state is reset to 1 and saved together with the day, so a channel
        // reward claimed yesterday can be claimed again.
        if (currentDay != lastDay)
        {
            telChState = 1;
            PlayerPrefs.SetInt("pTelChState",1);
            PlayerPrefs.SetInt("pLastDayF", currentDay);
            telChanelButton.SetActive(true);
        }
        else
        {
            
            // On the same day the button stays hidden only if it was already claimed today (state
            // 2).
            if (telChState != 2)
            {
                
                telChanelButton.SetActive(true);
            }
        }

        // A key that was never saved reads as 0, so on a first run each of these one-time buttons
        // is switched on.
        if (PlayerPrefs.GetInt("pJoinTelegramGroup") == 0)
        {
            telGroupButton.SetActive(true);
        }
       
        if (PlayerPrefs.GetInt("pClickPingPong") == 0)
        {
            pingPongButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt("pClickKD") == 0)
        {
            KDButton.SetActive(true);
            // Makes the button the first child of its parent, so a layout group places it ahead of
            // the other buttons.
            KDButton.GetComponent<RectTransform>().SetAsFirstSibling();
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void bOtherGames() {
        addcoin(25); // 25 for working on this part
        Application.OpenURL("https://cafebazaar.ir/developer/pazgamestudio");
    }

    public void bTelegramChannel() {
        // Writing 2 hides the channel button on later enables until currentDay differs from
        // pLastDayF.
        PlayerPrefs.SetInt("pTelChState", 2);
        addcoin(25);// 25 for working on this part
        PlayerPrefs.SetInt("pJoinTelegram", 1);
        Application.OpenURL("https://t.me/mahrokhZaldefenGame");
    }

    public void bTelegramGroup() {
        addcoin(25); // 25 for working on this place 
        PlayerPrefs.SetInt("pJoinTelegramGroup", 1);
        Application.OpenURL("https://t.me/joinchat/FKTXgFG0iDFBGiQc_5w1Tw");
    }

    public void bPingPong() {
        addcoin(25);// 25 for working on this part
        PlayerPrefs.SetInt("pClickPingPong", 1);
        Application.OpenURL("https://cafebazaar.ir/app/com.pazstudio.pingpong");
    }

    public void bKD() {
        addcoin(50);
        PlayerPrefs.SetInt("pClickKD", 1);
        Application.OpenURL("https://cafebazaar.ir/app/com.Overmind.kalamedooz");
    }

    public void bUpdate() {
        Application.OpenURL("https://cafebazaar.ir/app/com.pazgamestudio.mahrokh/?l=fa");
    }


    /// <summary>
    /// Builds an Android intent with ACTION_EDIT and the app's store page as its data, then starts
    /// it from Unity's current activity through the Java bridge. The pRateCount flag is written
    /// only after startActivity returns.
    /// </summary>
    public void bRateMahrokh()
    {
      
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "https://cafebazaar.ir/app/com.pazgamestudio.mahrokh");
            intentObject.Call<AndroidJavaObject>("setData", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        
        PlayerPrefs.SetInt("pRateCount", 1);
    }
    
    /// <summary>
    /// Reads the saved total, adds coinPlus and writes the result back. For example, 100 saved
    /// coins plus the 50 from bKD stores 150.
    /// </summary>
    public void addcoin(int coinPlus)
    {
        int cCoin = PlayerPrefs.GetInt("pcurrentCoin");
        cCoin = cCoin + coinPlus;
        PlayerPrefs.SetInt("pcurrentCoin", cCoin);
    }

    /// <summary>
    /// Request body for both getAdText and setAdText. It carries only the ad index.
    /// </summary>
    public class AdTextRequest
    {
        public AdTextRequest(int index)
        {
            Index = index;
        }
        public int Index { get; set; }
    }

    /// <summary>
    /// Body that the SDK fills from the cloud function's reply. The parameterless constructor
    /// allows the object to be created before its properties are set.
    /// </summary>
    public class AdTextResponse
    {
        public string message { get; set; }
        public string adLink { get; set; }
        public int adIndex { get; set; }
        public int adStatus { get; set; }
        public AdTextResponse()
        {
        }
    }

    public void getAdText(int adIndex)
    {
        Debug.Log("adIndex = " + adIndex);
        AdTextRequest request = new AdTextRequest(adIndex);
        // Only a successful response shows the ad button, sets its message text and stores the
        // link that addClickNumber later opens. On failure the button and link stay as they were.
        BacktoryCloudcode.RunInBackground<AdTextResponse>("getAdText", request, (IBacktoryResponse<AdTextResponse> backtoryResponse) =>
        {
            if (backtoryResponse.Successful)
            {
                adTextButton.SetActive(true);
                AdTextResponse response = backtoryResponse.Body;
                string mess = response.message;
                string adLink = response.adLink;
                int stat = response.adStatus;
                int ind = response.adIndex;
                adTextMessage.GetComponent<Text>().text = mess;
                linkAd = adLink;
                Debug.Log(mess + "  " + adLink + "  " + stat + "  " + ind);

            }
        });
    }

    /// <summary>
    /// Opens the link fetched earlier and pays 25 coins at once. The stored index moves forward
    /// only if the server call succeeds.
    /// </summary>
    public void addClickNumber()
    {
       

            // Sends curIndex + 1, but curIndex itself changes only in the callback.
            setAdText(curIndex + 1);
            Application.OpenURL(linkAd);
            addcoin(25);
        

       
     
    }

    public void setAdText(int adIndex)
    {
        Debug.Log("adtest");
        AdTextRequest request = new AdTextRequest(adIndex);
        BacktoryCloudcode.RunInBackground<AdTextResponse>("setAdText", request, (IBacktoryResponse<AdTextResponse> backtoryResponse) =>
        {
            if (backtoryResponse.Successful)
            {
                AdTextResponse response = backtoryResponse.Body;
                int ind = response.adIndex;
                Debug.Log(ind);

                // The local counter is incremented rather than set from response.adIndex, which is
                // only logged. For example, curIndex 3 becomes 4 and is saved as pCurIndex.
                curIndex = curIndex + 1;
                PlayerPrefs.SetInt("pCurIndex", curIndex);
                Debug.Log("curIndex adText = " + curIndex);
            }
        });
    }


}
