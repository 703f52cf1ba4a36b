/*
 * Follows the same flow as the first native banner, but for a second zone and with its own static
 * field, so the two banners hold separate ads. Start requests the ad and the fill callback stores
 * it. Update shows each new ad once through showNBanner, which sets the RawImage texture,
 * activates the banner and reports the impression.
 */
using UnityEngine;
using SimpleJSON;
using TapsellSDK;
using System;

using UnityEngine.UI;

public class TapsellNBanner2 : MonoBehaviour
{
    /// <summary>
    /// Separate from the first banner's static field, so filling one zone never replaces the other
    /// zone's ad.
    /// </summary>
    public static TapsellNativeBannerAd nativeAd2 = null;
    Sprite mySprite;
    RectTransform myrect;
    SpriteRenderer sr;
    TapsellNativeBannerAd shownAd;
    public GameObject myImage;
    public GameObject nativeBaner;
   
    void Start()
    {
        requestNativeBannerAd("YOUR_NATIVE_BANNER_ZONE_ID_2");
        myrect = myImage.GetComponent<RectTransform>();
    }


    void Update()
    {
        // Shows each ad once it is held, so onShown is reported once per ad.
        if (nativeAd2 != shownAd)
        {
            showNBanner();
            shownAd = nativeAd2;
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
          nativeAd2 = result;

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
        if (nativeAd2 != null)
        {
            // nativeAd is received before
            nativeBaner.SetActive(true);
            Texture2D landscapeView = nativeAd2.getLandscapeBannerImage();
            myImage.GetComponent<RawImage>().enabled = true;
            myImage.GetComponent<RawImage>().texture = landscapeView;
        
            // Moves the banner to the end of its parent's child list, so it draws above its
            // siblings.
            nativeBaner.GetComponent<RectTransform>().SetAsLastSibling();

            nativeAd2.onShown();
        }
    }

    public void clickNBanner()
    {
        nativeAd2.onClicked();
    }

}
