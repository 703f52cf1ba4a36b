// The hub's free coins, rewarded video for coins and ad banners (Tapsell and Adad).
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the hub's free-coin panel and the ad objects on the given canvas. The panel comes
		/// from Panel's default and so starts inactive. The buttons passed false start hidden,
		/// while rateButton and instagramButton start active. Every button is a child of the panel,
		/// so none shows until the panel does.
		/// </summary>
		static void FreeCoinsAndAds(Transform canvas)
		{
			GameObject panel = Panel("freeCoinPanel", canvas);
			FreeCoinManager fc = panel.AddComponent<FreeCoinManager>();
			fc.telChanelButton = Button("telChanelButton", panel.transform, false);
			fc.telGroupButton = Button("telGroupButton", panel.transform, false);
			fc.rateButton = Button("rateButton", panel.transform);
			fc.instagramButton = Button("instagramButton", panel.transform);
			fc.adTextButton = Button("adTextButton", panel.transform, false);
			// adTextMessage is a child of adTextButton, so it stays hidden while that button is
			// inactive.
			fc.adTextMessage = Label("adTextMessage", fc.adTextButton.transform);
			fc.pingPongButton = Button("pingPongButton", panel.transform, false);
			fc.KDButton = Button("KDButton", panel.transform, false);

			// VideoRewarded sits on its own root object while its panels hang on the canvas. The
			// four panels start inactive; dayState, a Label, starts active.
			VideoRewarded vr = Obj("VideoRewarded").AddComponent<VideoRewarded>();
			vr.pInternet = Panel("pInternet", canvas);
			vr.pReward = Panel("pReward", canvas);
			vr.pRewardcomplete = Panel("pRewardcomplete", canvas);
			vr.dayState = Label("dayState", canvas);
			vr.popUp = Panel("videoPopUp", canvas);

			Obj("tapsellBanner").AddComponent<tapsellSbaner>();
			NativeBanner<TapsellNBanner>("nativeBanner", canvas, (b, image, banner) => { b.myImage = image; b.nativeBaner = banner; });
			NativeBanner<TapsellNBanner2>("nativeBanner2", canvas, (b, image, banner) => { b.myImage = image; b.nativeBaner = banner; });
			Obj("AdadPlugin").AddComponent<AdadPlugin>();
		}

		/// <summary>
		/// Builds a hidden button with a child image whose object is active but whose RawImage is
		/// disabled. It then adds T on a separate root object and hands all three to wire, which
		/// fills T's fields. For "nativeBanner" this gives nativeBanner, nativeBannerImage and
		/// nativeBannerAd.
		/// </summary>
		static void NativeBanner<T>(string name, Transform canvas, System.Action<T, GameObject, GameObject> wire) where T : MonoBehaviour
		{
			GameObject banner = Ui(name, canvas, false, typeof(Button));
			GameObject image = Ui(name + "Image", banner.transform, true, typeof(RawImage));
			image.GetComponent<RawImage>().enabled = false;
			wire(Obj(name + "Ad").AddComponent<T>(), image, banner);
		}
	}
}
