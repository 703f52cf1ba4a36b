// Stand-in for the Tapsell ad SDK's missing half (class Tapsell, TapsellNativeBannerAd), compiled beside
// src/TapsellSDK/TapsellSDK.cs, whose types it uses. No ads are fetched: a request fills at the next frame
// with a new ad for the zone (no network when Application.internetReachability is NotReachable), a filled
// banner shows, and a shown video finishes completed and rewarded unless the host or a test asked for the next to be incomplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapsellSDK
{
	public class TapsellNativeBannerAd
	{
		public string adId, zoneId;
		public int shownCount, clickedCount;
		readonly Texture2D landscape = new Texture2D(640, 360);
		public Texture2D getLandscapeBannerImage() { return landscape; }
		public void onShown() { shownCount++; }
		public void onClicked() { clickedCount++; }
	}

	public static class Tapsell
	{
		public static string appKey;
		public static bool debugMode;
		public static int permissionHandlerConfig;
		/// Set by a host or a test: the next shown video ends incomplete and unrewarded.
		public static bool nextIncomplete;
		public static readonly Dictionary<string, bool> bannerShown = new Dictionary<string, bool>();
		static Action<TapsellAdFinishedResult> rewardListener;
		static int adCount;

		public static void initialize(string key) { appKey = key; }
		public static string getVersion() { return "stand-in"; }
		public static void setDebugMode(bool debug) { debugMode = debug; }
		public static void setPermissionHandlerConfig(int config) { permissionHandlerConfig = config; }
		public static void setRewardListener(Action<TapsellAdFinishedResult> listener) { rewardListener = listener; }

		static void Later(Action a)
		{
			UnityHost.BeginBackground();
			UnityHost.Post(a);
		}
		static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

		public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
			Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring)
		{
			if (!Online) { Later(() => onNoNetwork(zoneId)); return; }
			TapsellAd ad = new TapsellAd { adId = "ad-" + (++adCount), zoneId = zoneId };
			Later(() => onAdAvailable(ad));
		}

		public static void showAd(TapsellAd ad, TapsellShowOptions options)
		{
			if (ad == null) return;
			bool done = !nextIncomplete;
			nextIncomplete = false;
			TapsellAdFinishedResult result = new TapsellAdFinishedResult { adId = ad.adId, zoneId = ad.zoneId, completed = done, rewarded = done };
			Later(() => rewardListener?.Invoke(result));
		}

		public static void requestBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity, Action<string> onRequestFilled,
			Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork, Action<string> onHideBanner)
		{
			if (!Online) { Later(() => onNoNetwork(zoneId)); return; }
			Later(() => { bannerShown[zoneId] = true; onRequestFilled(zoneId); });
		}
		public static void showBannerAd(string zoneId) { bannerShown[zoneId] = true; }
		public static void hideBannerAd(string zoneId) { bannerShown[zoneId] = false; }

		public static void requestNativeBannerAd(MonoBehaviour owner, string zoneId, Action<TapsellNativeBannerAd> onRequestFilled,
			Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork)
		{
			if (!Online) { Later(() => onNoNetwork(zoneId)); return; }
			TapsellNativeBannerAd ad = new TapsellNativeBannerAd { adId = "native-" + (++adCount), zoneId = zoneId };
			Later(() => onRequestFilled(ad));
		}

		/// Back to a fresh SDK, for a host's reset.
		public static void Reset() { appKey = null; debugMode = nextIncomplete = false; permissionHandlerConfig = 0; bannerShown.Clear(); rewardListener = null; }
	}
}
