/*
 * Checks the hub. It covers arena icons lit by score or by reached levels, the first start of a
 * new day with no network, and the level-select pages of 24 levels with their unlock rules. It
 * also covers lowering an arena's score requirement by watching a video. OpenArena hides the hub
 * panel, shows the arena and runs two frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class HubTests : Hub
	{
		[Fact]
		public void ReachedArenasShowWhiteWithOrangeText()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			// Requirements 250, 700 and 1400 against a score of 300: icon 1, arena two, is reached
			// by score; icon 2, arena three, is not; icon 3, arena four, counts as reached through
			// its unlocked level.
			PlayerPrefs.SetInt("pArenaTwoReqCoin", 250);
			PlayerPrefs.SetInt("pArenaThreeReqCoin", 700);
			PlayerPrefs.SetInt("pArenaFourReqCoin", 1400);
			PlayerPrefs.SetInt("pscore", 300);
			PlayerPrefs.SetInt("plastLevelOnlockedA4", 1);
			Boot();
			Color orange = new Color(1f, 0.35f, 0f, 1f);
			Assert.True(White(esc.levelIcons[1]));
			Assert.Equal(orange, esc.levelIconsText[1].GetComponent<Text>().color);
			Assert.False(White(esc.levelIcons[2]));
			Assert.True(White(esc.levelIcons[3]));
			Assert.Equal(orange, esc.levelIconsText[3].GetComponent<Text>().color);
			Assert.False(esc.panelBlur1.activeSelf);
			NoErrors();
		}

		[Fact]
		public void NewDayOfflineWithRateAndExit()
		{
			// Offline on a new day the boot shows the shaker panel, stores today's day count since
			// DateTime.MinValue, clears pChallangeEnd and totals the unlocked levels, 12 + 3 = 15.
			Application.internetReachability = NetworkReachability.NotReachable;
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 12);
			PlayerPrefs.SetInt("plastLevelOnlockedA2", 3);
			PlayerPrefs.SetInt("pChallangeEnd", 1);
			Boot();
			Assert.True(esc.shakerPanel.activeSelf);
			Assert.Equal((System.DateTime.Now - System.DateTime.MinValue).Days, PlayerPrefs.GetInt("pLastDay"));
			Assert.Equal(0, PlayerPrefs.GetInt("pChallangeEnd"));
			Assert.Equal(15, PlayerPrefs.GetInt("pTotalLevelOnlocked"));
			// Each of the seven challenge levels ends in a dash, so splitting gives eight fields
			// with an empty last one; day i lies between 15 and levelCount[i] - 6.
			string[] days = PlayerPrefs.GetString("pLevelNumberChalange").Split('-');
			Assert.Equal(8, days.Length);
			Assert.Equal("", days[7]);
			for (int i = 0; i < 7; i++) Assert.InRange(int.Parse(days[i]), 15, esc.levelCount[i] - 6);
			// Offline, the league button is off, the leaderboard icon is gray and the error text
			// shows.
			Assert.False(esc.leagueIcon.GetComponent<Button>().enabled);
			Assert.Equal(Color.gray, esc.leaderboardIcon.GetComponent<Image>().color);
			Assert.True(esc.errorText1.activeSelf);
			Assert.True(esc.ratePanel.activeSelf);
			Assert.Equal(20, PlayerPrefs.GetInt("pLastBundle"));

			// The same day again: nothing is set up anew.
			PlayerPrefs.SetInt("pChallangeEnd", 1);
			Boot();
			Assert.False(esc.shakerPanel.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("pChallangeEnd"));

			// Escape pressed and released twice: the first release shows the exit prompt, and the
			// second press ends in a quit request.
			foreach (bool down in new[] { true, false, true, false })
			{
				Input.SetKey(KeyCode.Escape, down);
				UnityHost.Frame();
				if (!down && esc.exitCounter == 1) Assert.True(esc.Exiter.activeSelf);
			}
			Assert.True(Application.quitRequested);
			NoErrors();
		}

		[Fact]
		public void LevelSelectPagesUnlocksAndStartsALevel()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			// Arena one at level 30 opens on page 2, levels 25 to 48, with 25 to 30 enabled; page
			// 3 starts at 49 with none enabled.
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 30);
			PlayerPrefs.SetInt("pArenaTwoReqCoin", 250);
			// Score 260 meets arena two's 250, so its requirement panel stays hidden and its level
			// 1 is unlocked and given as a gift.
			PlayerPrefs.SetInt("pscore", 260);
			Boot();
			LevCreat lc = OpenArena(1);
			Assert.Equal(24, lc.levels.Count);
			Assert.Equal(Enumerable.Range(25, 24), lc.levels.Select(b => b.GetComponent<LevelSet>().levNum));
			Assert.Equal(Enumerable.Range(25, 6), Enabled(lc));
			lc.nextPanrl();
			UnityHost.Frame();
			Assert.Equal(49, lc.levels[0].GetComponent<LevelSet>().levNum);
			Assert.Empty(Enabled(lc));
			lc.prePanrl();
			UnityHost.Frame();
			Assert.Equal(Enumerable.Range(25, 6), Enabled(lc));

			// Back to the hub, then into arena 2, reached by score: its level 1 opens as a gift.
			Input.SetKey(KeyCode.Escape, true); UnityHost.Frame(); Input.SetKey(KeyCode.Escape, false); UnityHost.Frame();
			Assert.True(UnityHost.Named("managers").activeSelf);
			// Leaving the arena empties its button list.
			Assert.Empty(lc.levels);
			LevCreat two = OpenArena(2);
			Assert.False(two.reqPanel.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("plastLevelOnlockedA2"));
			Assert.Equal(1, PlayerPrefs.GetInt("pgiftLevelA2"));
			Assert.Equal(new[] { 1 }, Enabled(two));
			// Starting level 1 loads level_01 with game type 0, current level 1 and arena 2
			// stored.
			two.levels[0].GetComponent<LevelSet>().goToLevel();
			UnityHost.Frame();
			Assert.Equal("level_01", UnityHost.ActiveScene);
			Assert.Equal(0, PlayerPrefs.GetInt(" pGameType"));
			Assert.Equal(1, PlayerPrefs.GetInt("pCurrentLevel"));
			Assert.Equal(2, PlayerPrefs.GetInt("pArenaNum"));
			NoErrors();
		}

		[Fact]
		public void LastPageHidesLevelsPastTheArenasEnd()
		{
			// Arena seven has 40 levels, so level 40 is on page 2, which is also its last:
			// levelCount[6] / 25 + 1 = 2. Two next presses stay there, and buttons past 40 are
			// hidden.
			PlayerPrefs.SetInt("plastLevelOnlockedA7", 40);
			Boot();
			LevCreat lc = OpenArena(7);
			int end = esc.levelCount[6];
			Assert.Equal(40, end);
			Assert.Equal(2, lc.pageNumber);
			lc.nextPanrl();
			lc.nextPanrl();
			UnityHost.Frame();
			Assert.Equal(lc.levelCount[6] / 25 + 1, lc.pageNumber);
			foreach (GameObject b in lc.levels)
				Assert.Equal(b.GetComponent<LevelSet>().levNum <= end, b.GetComponent<Image>().enabled);
			// Three back presses stop at page 1.
			lc.prePanrl(); lc.prePanrl(); lc.prePanrl();
			Assert.Equal(1, lc.pageNumber);
			Assert.Equal(1, lc.levels[0].GetComponent<LevelSet>().levNum);
		}

		[Fact]
		public void PageOfTheHighestUnlockedLevel()
		{
			Boot();
			// Pages hold 24 levels: 24 stays on page 1, 25 and 48 fall on page 2, 49 on page 3,
			// and 0 gives page 1.
			foreach ((int unlocked, int page) in new[] { (0, 1), (24, 1), (25, 2), (48, 2), (49, 3) })
			{
				PlayerPrefs.SetInt("plastLevelOnlockedA1", unlocked);
				Arena(1).setPanel();
				Assert.Equal(page, Arena(1).pageNumber);
			}
		}

		[Fact]
		public void VideoLowersTheArenasRequirement()
		{
			// Arena three needs 700 against a score of 690; one video lowers the need by 50 to
			// 650, which the score meets, so the panel closes and level 1 unlocks.
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("pArenaThreeReqCoin", 700);
			PlayerPrefs.SetInt("pscore", 690);
			Boot();
			LevCreat lc = OpenArena(3);
			Assert.True(lc.reqPanel.activeSelf);
			// The play button stays off until the ad requested by reqVideo arrives.
			Assert.False(lc.playAdButton.GetComponent<Button>().enabled);
			lc.reqVideo();
			Assert.True(UnityHost.RunUntil(() => lc.playAdButton.GetComponent<Button>().enabled, 10));
			lc.videoPlay();
			Assert.True(UnityHost.RunUntil(() => !lc.reqPanel.activeSelf, 10));
			Assert.Equal(650, PlayerPrefs.GetInt("pArenaThreeReqCoin"));
			Assert.Equal("650", lc.reqCoinText.text);
			Assert.True(lc.vPanelMessage2.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("plastLevelOnlockedA3"));
			NoErrors();
		}
	}
}
