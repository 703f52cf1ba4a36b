/*
 * Defines the payload records that the ad SDK's callbacks hand to game code, and the integer codes
 * passed into its show and banner calls. The three [Serializable] classes only carry public
 * fields. TapsellShowOptions defaults to unlocked rotation with every flag off.
 */
using System;
using UnityEngine;


namespace TapsellSDK
{
    [Serializable]
    public class TapsellError {
        public string error;
        public string zoneId;
    }

    [Serializable]
    public class TapsellAd {
        public string adId;
        public string zoneId;
    }

    [Serializable]
    public class TapsellAdFinishedResult {
        public string adId;
        public string zoneId;
        public bool completed;
        public bool rewarded;
    }

    public class TapsellShowOptions
    {
        /// <summary>
        /// These codes, like those in Gravity and BannerType, are static fields rather than
        /// constants, so an assignment anywhere changes the value every later read sees.
        /// </summary>
        public static int ROTATION_LOCKED_PORTRAIT = 1;
        public static int ROTATION_LOCKED_LANDSCAPE = 2;
        public static int ROTATION_UNLOCKED = 3;

        public static int ROTATION_LOCKED_REVERSED_PORTRAIT = 4;
        public static int ROTATION_LOCKED_REVERSED_LANDSCAPE = 5;

        public int rotationMode = ROTATION_UNLOCKED;
        public bool backDisabled = false;
        public bool immersiveMode = false;
        public bool showDialog = false;
    }

    public class Gravity{
		public static int TOP = 1;
		public static int BOTTOM = 2;
		public static int LEFT = 3;
		public static int RIGHT = 4;
		public static int CENTER = 5;
    }
    public class BannerType{
        public static int BANNER_320x50 = 1;
        public static int BANNER_320x100 = 2;
        public static int BANNER_250x250 = 3;
        public static int BANNER_300x250 = 4;
    }
}
