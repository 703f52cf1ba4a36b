/*
 * Requests one native banner ad when the object starts and shows it once it arrives. The fill
 * callback stores the ad in a static field. Update sees that it differs from the last shown ad and
 * calls showNBanner, which puts the ad's landscape image in the RawImage, activates the banner and
 * reports the impression. clickNBanner reports a click on the held ad.
 */
using UnityEngine;
using SimpleJSON;
using TapsellSDK;
using System;

using UnityEngine.UI;

public class TapsellNBanner : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it and it outlives this object; only the fill callback sets
    /// it.
    /// </summary>
    public static TapsellNativeBannerAd nativeAd = null;
    Sprite mySprite;
    RectTransform myrect;
    SpriteRenderer sr;
    TapsellNativeBannerAd shownAd;
    public GameObject myImage;
    public GameObject nativeBaner;
   
    void Start()
    {
        requestNativeBannerAd("YOUR_NATIVE_BANNER_ZONE_ID");
        myrect = myImage.GetComponent<RectTransform>();
    }


    void Update()
    {
        // Shows each ad once, on the first frame after it has been filled, so onShown is reported
        // once per ad.
        if (nativeAd != shownAd)
        {
            showNBanner();
            shownAd = nativeAd;
        }
    }

    void Awake()
    {
     
      
    }

    void requestNativeBannerAd(string zone)
    {
      
        Tapsell.requestNativeBannerAd(this, zone,

      (TapsellNativeBannerAd result) =>
      {
          Debug.Log("Action: onNativeRequestFilled");
          nativeAd = result;

      },
      (string zoneId) =>
      {
          Debug.Log("No Ad Available"); // No ad available for this zone
        

      },
      (TapsellError error) =>
      {
          Debug.Log(error.error); // TapsellError class - custom exception

      },
      (string zoneId) => Debug.Log("No Network: " + zoneId)
  )
  ;
    }

 

    public void showNBanner()
    {
        if (nativeAd != null)
        {
            // nativeAd is received before
            nativeBaner.SetActive(true);
            Texture2D landscapeView = nativeAd.getLandscapeBannerImage();
            myImage.GetComponent<RawImage>().enabled = true;
            myImage.GetComponent<RawImage>().texture = landscapeView;

            // Moves the banner to the front of its parent's child list, so later siblings draw
            // over it.
            nativeBaner.GetComponent<RectTransform>().SetAsFirstSibling();

            nativeAd.onShown();
        }
    }

    public void clickNBanner()
    {
        nativeAd.onClicked();
    }

}
