/*
 * Plays league levels in level_01 through the Level base. It covers a timed level whose clock
 * grows with each found answer and can be reset for coins, the score each league type gives on a
 * win, and the video offer that jumps to a random league level. Each test ends by checking that
 * the next league level stored in PlayerPrefs is the one loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class LeaguePlayTests : Level
	{
		[Fact]
		public void TimedLevelAddsTimeStopsAtZeroResetsAndSkips()
		{
			PlayerPrefs.SetInt("pcurrentCoin", 120);
			OpenLeague(2);
			Assert.Equal(60, gm.maxLTime);
			Assert.True(gm.timeSlider.activeSelf);
			// Finding an answer adds 4 seconds: the limit goes from 60 to 64, the slider follows,
			// and the pop-up shows the bonus.
			Find(0);
			Assert.Equal(64, gm.maxLTime);
			Assert.Equal(64, gm.timeSlider.GetComponent<Slider>().maxValue);
			Assert.Equal("+ 4 s", gm.rewPop.GetComponentInChildren<Text>().text);
			Assert.True(float.Parse(gm.timerText.GetComponent<Text>().text) < 64);

			// Left alone, the clock runs out and opens the pause panel with a score of 1 and
			// victoryState 1.
			Assert.True(UnityHost.RunUntil(() => gm.timePausePanel.activeSelf, 64 * 60 + 10));
			Assert.Equal("+1", gm.TimeScoreText.GetComponent<Text>().text);
			Assert.Equal(1, gm.victoryState);

			// Resetting costs 50 coins here, taking 120 down to 70. It gives a fresh 40-second
			// limit and returns to play.
			gm.reSetTime();
			Assert.Equal(40, gm.maxLTime);
			Assert.Equal(70, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.False(gm.timePausePanel.activeSelf);
			Assert.Equal(0, gm.victoryState);

			// Skipping raises the league level from 3 to 4 and loads the stored next level with
			// game type 2.
			gm.skipLevel(1);
			Assert.Equal(4, PlayerPrefs.GetInt("pLeagueLevel"));
			Assert.InRange(PlayerPrefs.GetInt("pLeagueArenaNum"), 1, 6);
			Assert.Equal(PlayerPrefs.GetInt("pCurrentLevel"), PlayerPrefs.GetInt("pLeagueNextLevel"));
			WaitForPuzzle();
			Assert.Equal(2, gm.gameType);
			Assert.Equal(PlayerPrefs.GetInt("pLeagueNextLevel"), gm.level);

			// Escape in the league skips to the hub, crediting what was found.
			Input.SetKey(KeyCode.Escape, true); UnityHost.Frame(); Input.SetKey(KeyCode.Escape, false); UnityHost.Frames(2);
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			NoErrors();
		}

		[Fact]
		public void WinnerScoresByLeagueType()
		{
			foreach ((int type, bool reset) in new[] { (1, false), (2, false), (3, false), (3, true) })
			{
				PlayerPrefs.SetInt("pcurrentCoin", 100);
				OpenLeague(type, 10);
				if (reset) gm.reSetTime();
				for (int k = 0; k < gm.javabha.Count; k++) Find(k);
				// Type 1 adds 1 and type 2 adds 3. Type 3 adds 3 plus one per whole 12 seconds
				// left, halved after a reset: 26 seconds left gives (3 + 2) / 2 = 2.
				int left = (int)((gm.maxLTime - gm.curTime) / 12);
				int expected = type == 1 ? 1 : type == 2 ? 3 : (3 + left) / (reset ? 2 : 1);
				Assert.Equal(10 + expected, PlayerPrefs.GetInt("pLeagueLevel"));
				Assert.Equal((10 + expected).ToString(), gm.scoreText.GetComponent<Text>().text);
				if (type == 3) Assert.Equal(expected.ToString(), gm.giftText02.GetComponent<Text>().text);
				int arena = PlayerPrefs.GetInt("pLeagueArenaNum");
				Assert.InRange(arena, 1, 7);
				// The next league level falls between 15 and six below the chosen arena's level
				// count.
				Assert.InRange(PlayerPrefs.GetInt("pLeagueNextLevel"), 15, gm.allLevelCount[arena - 1] - 6);
				Assert.True(gm.bNextLevel.GetComponent<Button>().enabled);
			}
			NoErrors();
		}

		[Fact]
		public void VideoInTheLeagueGivesARandomLevel()
		{
			OpenLeague(1);
			changeLevel cl = GameObject.Find("changeLevel").GetComponent<changeLevel>();
			Assert.True(cl.VideoHelpButton.activeSelf);
			cl.videoPanel.SetActive(true);
			// After the video, a level from 25 to 194 in an arena from 1 to 6 becomes both the
			// current level and the league level.
			cl.reqVideo();
			Assert.True(UnityHost.RunUntil(() => cl.playButton.GetComponent<Button>().enabled, 10));
			cl.videoPlay();
			UnityHost.Frames(2);
			Assert.InRange(PlayerPrefs.GetInt("pCurrentLevel"), 25, 194);
			Assert.InRange(PlayerPrefs.GetInt("pArenaNum"), 1, 6);
			Assert.Equal(PlayerPrefs.GetInt("pArenaNum"), PlayerPrefs.GetInt("pLeagueArenaNum"));
			WaitForPuzzle();
			Assert.Equal(PlayerPrefs.GetInt("pLeagueNextLevel"), gm.level);
			NoErrors();
		}
	}
}
