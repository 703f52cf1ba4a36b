/*
 * Checks what the first scene does on boot: it clears the level and scene counters and moves on to
 * the hub. The first run also stores the starting progress, arena prices and sound setting, and
 * only once.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests : Game
	{
		[Fact]
		public void BootResetsTheCountersAndLoadsTheHub()
		{
			// Both counters are nonzero before loading, so the zeros read after one frame come
			// from the first scene.
			PlayerPrefs.SetInt("pLevelGo", 4);
			PlayerPrefs.SetInt("pSceneFirst", 1);
			UnityHost.LoadFirstScene(Example.Scenes.First);
			Assert.Equal(Example.Scenes.First, UnityHost.ActiveScene);
			UnityHost.Frame();
			Assert.Equal(0, PlayerPrefs.GetInt("pLevelGo"));
			Assert.Equal(0, PlayerPrefs.GetInt("pSceneFirst"));
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			NoErrors();
		}

		[Fact]
		public void FirstRunGivesTheStartingDataOnce()
		{
			Boot();
			Assert.Equal(1, PlayerPrefs.GetInt("plastLevelOnlockedA1"));
			Assert.Equal(1, PlayerPrefs.GetInt("pgiftLevelA1"));
			string[] req = { "pArenaTwoReqCoin", "pArenaThreeReqCoin", "pArenaFourReqCoin", "pArenaFiveReqCoin", "pArenaSixReqCoin", "pArenaSevenReqCoin" };
			// Each arena's coin price is above the previous arena's, and the first is above 0.
			for (int i = 1; i < req.Length; i++) Assert.True(PlayerPrefs.GetInt(req[i]) > PlayerPrefs.GetInt(req[i - 1]));
			Assert.True(PlayerPrefs.GetInt(req[0]) > 0);
			// Sound on (1), which the music has already taken up (3).
			Assert.Equal(3, PlayerPrefs.GetInt("pSoundStat"));
			Assert.Equal(1, PlayerPrefs.GetInt("pFTimeLoad"));
			// The hub showed its tutorial and marked it seen.
			Assert.True(UnityHost.Named("panelBlur1").activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("pLmanagerHelp"));

			// A second start, with progress made, gives nothing again.
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 9);
			PlayerPrefs.SetInt("pArenaTwoReqCoin", 200);
			PlayerPrefs.SetInt("pSoundStat", 4);
			Boot();
			Assert.Equal(9, PlayerPrefs.GetInt("plastLevelOnlockedA1"));
			Assert.Equal(200, PlayerPrefs.GetInt("pArenaTwoReqCoin"));
			Assert.Equal(4, PlayerPrefs.GetInt("pSoundStat"));
			Assert.False(UnityHost.Named("panelBlur1").activeSelf);
			NoErrors();
		}
	}
}
