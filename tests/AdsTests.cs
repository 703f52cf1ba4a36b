/*
 * Covers the hub's ads and paid links: the free-coin panel's links, store rating and server-fed
 * text ad, rewarded video coins, banner and native ads that follow the pAdDisable switch, and the
 * usage counters and extra words sent to the server. SDK work is checked through the Tapsell flags
 * and the AndroidJavaObject.Calls log. Server effects are checked through the local server's
 * records after UnityHost.Settle.
 */
using System.Linq;
using TapsellSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class AdsTests : Online
	{
		[Fact]
		public void FreeCoinLinksRateAndServerAds()
		{
			PlayerPrefs.SetInt("pcurrentCoin", 10);
			Boot();
			FreeCoinManager fc = UnityHost.Named("freeCoinPanel").GetComponent<FreeCoinManager>();
			fc.gameObject.SetActive(true);
			Assert.True(fc.telChanelButton.activeSelf);
			Assert.True(fc.KDButton.activeSelf);
			fc.bTelegramChannel();
			fc.bKD();
			// The two links together add 75 to the 10 coins set before boot, and each opens one
			// URL.
			Assert.Equal(85, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(2, Application.OpenedUrls.Count);
			UnityHost.Settle();
			// On the next visit the links already paid stay hidden.
			Boot();
			fc = UnityHost.Named("freeCoinPanel").GetComponent<FreeCoinManager>();
			fc.gameObject.SetActive(true);
			Assert.False(fc.telChanelButton.activeSelf);
			Assert.False(fc.KDButton.activeSelf);
			Assert.True(fc.pingPongButton.activeSelf);

			fc.bRateMahrokh();
			// Rating goes through Android calls: a Uri parsed from an https link, then an Intent
			// started on the current activity; the rate count becomes 1.
			Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("android.net.Uri.parse(https://"));
			Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", AndroidJavaObject.Calls);
			Assert.Equal(1, PlayerPrefs.GetInt("pRateCount"));

			// Settle lets the server's text ad arrive and show its button.
			UnityHost.Settle();
			Assert.True(fc.adTextButton.activeSelf);
			Assert.Equal("بازی تازه ما را ببینید", fc.adTextMessage.GetComponent<Text>().text);
			// Clicking the text ad opens its link, adds 25 coins (85 to 110), counts one click for
			// ad 1 on the server and sets pCurIndex to 1.
			fc.addClickNumber();
			UnityHost.Settle();
			Assert.Equal("https://example.org/game1", Application.OpenedUrls.Last());
			Assert.Equal(110, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(1, server.AdClicks[1]);
			Assert.Equal(1, PlayerPrefs.GetInt("pCurIndex"));
			NoErrors();
		}

		[Fact]
		public void VideoForCoinsPaysIntoTheCoinKey()
		{
			PlayerPrefs.SetInt("pcurrentCoin", 40);
			Boot();
			VideoRewarded vr = GameObject.Find("VideoRewarded").GetComponent<VideoRewarded>();
			// A completed video pays 250 coins, 40 to 290, and shows the reward panel within 10
			// frames.
			vr.playVideoRewarded();
			Assert.True(UnityHost.RunUntil(() => vr.pRewardcomplete.activeSelf, 10));
			Assert.Equal(290, PlayerPrefs.GetInt("pcurrentCoin"));

			// The next video ends unfinished: five frames later there is still no reward panel and
			// no coins.
			Tapsell.nextIncomplete = true;
			vr.pRewardcomplete.SetActive(false);
			vr.playVideoRewarded();
			UnityHost.Frames(5);
			Assert.False(vr.pRewardcomplete.activeSelf);
			Assert.Equal(290, PlayerPrefs.GetInt("pcurrentCoin"));

			// With no network the internet panel opens instead and coins stay at 290.
			Application.internetReachability = NetworkReachability.NotReachable;
			vr.playVideoRewarded();
			Assert.True(UnityHost.RunUntil(() => vr.pInternet.activeSelf, 10));
			Assert.Equal(290, PlayerPrefs.GetInt("pcurrentCoin"));
			NoErrors();
		}

		[Fact]
		public void BannersFollowTheAdSwitch()
		{
			// With pAdDisable at 1 the banner stays hidden at start; showAdS still shows it, and
			// the Adad banner is created at center top with its ads disabled.
			PlayerPrefs.SetInt("pAdDisable", 1);
			Boot();
			UnityHost.Frames(3);
			string zone = tapsellSbaner.bannerZoneId;
			Assert.False(Tapsell.bannerShown[zone]);
			GameObject.Find("tapsellBanner").GetComponent<tapsellSbaner>().showAdS();
			Assert.True(Tapsell.bannerShown[zone]);
			Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".disableBannerAds()"));
			Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".createBannerAds(com.unity3d.player.UnityPlayer.currentActivity, center, top, ir.adad.client.AdListener)"));

			GameObject banner = UnityHost.Named("nativeBanner");
			Assert.True(banner.activeSelf);
			Assert.True(UnityHost.Named("nativeBannerImage").GetComponent<RawImage>().texture is Texture2D);
			// One more frame records a single show for each native ad; each click is then counted
			// once.
			UnityHost.Frame();
			Assert.Equal(1, TapsellNBanner.nativeAd.shownCount);
			Assert.Equal(1, TapsellNBanner2.nativeAd2.shownCount);
			GameObject.Find("nativeBannerAd").GetComponent<TapsellNBanner>().clickNBanner();
			GameObject.Find("nativeBanner2Ad").GetComponent<TapsellNBanner2>().clickNBanner();
			Assert.Equal(1, TapsellNBanner.nativeAd.clickedCount);
			Assert.Equal(1, TapsellNBanner2.nativeAd2.clickedCount);

			// Clearing the call log first means the enableBannerAds check below sees only calls
			// made by the second boot.
			AndroidJavaObject.Calls.Clear();
			PlayerPrefs.SetInt("pAdDisable", 0);
			Boot();
			UnityHost.Frames(3);
			Assert.True(Tapsell.bannerShown[zone]);
			Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".enableBannerAds()"));
			GameObject.Find("AdadPlugin").GetComponent<AdadPlugin>().PrepareInterstitial();
			// PrepareInterstitial must be the last Android call recorded.
			Assert.EndsWith(".prepareInterstitial(ir.adad.client.InterstitialAdListener)", AndroidJavaObject.Calls.Last());
			NoErrors();
		}

		[Fact]
		public void CountersAndExtraWordsReachTheServer()
		{
			Boot();
			// Two calls for one counter name add up to 2 on the server.
			esc.setCountUser("shopOpen");
			esc.setCountUser("shopOpen");
			UnityHost.Settle();
			Assert.Equal(2, server.Counters["shopOpen"]);

			// The extra word waits in pHideWordAdd; sending it posts it to the server and empties
			// the key.
			PlayerPrefs.SetString("pHideWordAdd", "ننا");
			Open(1, 1, unlocked: 2);
			FirstTap();
			// Swipes the first answer's cells in the order 0, 2, 1, after which the send button
			// must be enabled.
			Swipe(new[] { AnswerCells(0)[0], AnswerCells(0)[2], AnswerCells(0)[1] });
			Assert.True(gm.bSendExWord.GetComponent<Button>().enabled);
			gm.sendExtraWord();
			UnityHost.Settle();
			Assert.Equal(new[] { "ننا" }, server.ExtraWords);
			Assert.Equal("", PlayerPrefs.GetString("pHideWordAdd"));
			NoErrors();
		}
	}
}
