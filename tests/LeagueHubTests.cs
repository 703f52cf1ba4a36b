/*
 * Tests of the league flow in the hub, driven through LorbeTo, the escape-scene object and the
 * clock object against the test server, whose league record some tests edit before booting. Each
 * test seeds PlayerPrefs, boots, registers a player and calls the hub's league methods in the
 * order a player would, settling pending requests in between. The league state and dates decide
 * which countdown and buttons appear. Rank and league score then decide the coin reward, and the
 * league button finally loads level_01 as game type 2.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class LeagueHubTests : Online
	{
		const string LeagueId = "5b18e04f62ebdb0001f13ac9";
		JObject League { get { return server.Objects[LeagueId]; } }
		/// <summary>
		/// Timestamps in the server's text format: now in UTC, plus the fixed 270 minutes, plus the
		/// given hours, so At(5) lies five hours past At(0).
		/// </summary>
		static string At(double hours) { return DateTime.UtcNow.AddMinutes(270).AddHours(hours).ToString("yyyy-MM-dd HH:mm:ss"); }

		/// <summary>
		/// Marks the first run as done and unlocks 60 levels in arena 1 and 50 in arena 2, enough
		/// for the league to open, then boots the hub.
		/// </summary>
		void Veteran()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 60);
			PlayerPrefs.SetInt("plastLevelOnlockedA2", 50);
			Boot();
		}

		[Fact]
		public void LeagueOpensPastSeventyFiveLevelsAndRanksThePlayer()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 40);
			Boot();
			// With only 40 levels in arena 1, the checker shows the message panel and keeps the
			// league panel shut.
			lt.leagueChekerFunc();
			Assert.True(lt.messagePanel.activeSelf);
			Assert.False(lt.leaguePanel.activeSelf);

			// The server league is set between rounds (state 2), with the next start five hours
			// ahead.
			League["league_state"] = 2;
			League["nextleague_start"] = At(5);
			Veteran();
			// Two players post league scores of 30 and 12 to board 4. Logging out between them
			// lets the second register as a fresh user, so reza ranks first and sara second.
			Register("reza", "pw");
			PlayerPrefs.SetInt("pLeagueLevel", 30);
			lt.onSendLeaderboard(4);
			UnityHost.Settle();
			lt.onLogOut();
			Register("sara", "pw");
			PlayerPrefs.SetInt("pLeagueLevel", 12);
			lt.onSendLeaderboard(4);
			lt.onGetLeagueInfo();
			UnityHost.Settle();
			// The league info read from the server is stored: state 2 and a reward coin of 600.
			// The countdown reads 4 hours for a start set 5 hours ahead.
			Assert.Equal(2, PlayerPrefs.GetInt("pLeagueState"));
			Assert.Equal(600, PlayerPrefs.GetInt("pRewardCoin"));
			Assert.Equal("4 ساعت تا لیگ بعدی", lt.timerText.GetComponent<Text>().text);

			// The checker copies pCurrentLeague into pLastLeague and fills one rank row per
			// player, the higher score first.
			PlayerPrefs.SetInt("pCurrentLeague", 5);
			lt.leagueChekerFunc();
			UnityHost.Settle();
			Assert.True(lt.leaguePanel.activeSelf);
			Assert.Equal(5, PlayerPrefs.GetInt("pLastLeague"));
			var rows = Enumerable.Range(0, lt.contentLeage.transform.childCount).Select(i => lt.contentLeage.transform.GetChild(i).GetComponent<rankItem>());
			Assert.Equal(new[] { "reza", "sara" }, rows.Select(r => r.goUserText.text));
			Assert.Equal(2, lt.currentRank);
			Assert.True(lt.rewardButton.activeSelf);

			// Sara, at rank 2 with a score of 12, is paid 600 / (2 + 4) * 12 = 100 * 12 = 1200
			// coins.
			lt.rewardGet();
			int coin = 600 / (2 + 4) * 12;
			Assert.Equal(coin, PlayerPrefs.GetInt("pcurrentCoin"));
			// The free help is (10 - 3) * 12 / 400 = 84 / 400, which integer division makes 0.
			Assert.Equal((10 - 3) * 12 / 400, PlayerPrefs.GetInt("pFreeHelpCount"));
			Assert.Equal(1, PlayerPrefs.GetInt("pSecondInLeague"));
			Assert.Equal(1, PlayerPrefs.GetInt("pRewardGet"));
			Assert.False(lt.rewardButton.activeSelf);

			// The league button loads level_01 and stores game type 2 under " pGameType".
			lt.leagueLevels();
			UnityHost.Frame();
			Assert.Equal("level_01", UnityHost.ActiveScene);
			Assert.Equal(2, PlayerPrefs.GetInt(" pGameType"));
			NoErrors();
		}

		[Fact]
		public void NewLeagueStartsItsFirstLevel()
		{
			// A running league (state 1) with a league level of 7: the checker restarts the count
			// at 1, marks the league started, picks arena 1 and picks a level from 10 up to one
			// below the arena's count.
			Veteran();
			Register("sara", "pw");
			PlayerPrefs.SetInt("pLeagueState", 1);
			PlayerPrefs.SetInt("pLeagueLevel", 7);
			lt.leagueChekerFunc();
			UnityHost.Settle();
			Assert.Equal(1, PlayerPrefs.GetInt("pStartLeagu"));
			Assert.Equal(1, PlayerPrefs.GetInt("pLeagueLevel"));
			Assert.Equal(1, PlayerPrefs.GetInt("pArenaNum"));
			Assert.InRange(PlayerPrefs.GetInt("pCurrentLevel"), 10, lt.levelCount[0] - 1);
			// The new league's first level count is what is sent.
			Assert.Equal(1, server.Leaderboards["topLeague"]["sara"]);
			NoErrors();
		}

		[Fact]
		public void CountdownTextForEachLeagueState()
		{
			Veteran();
			// Each case gives a state and how far ahead the date lies. The values sit mid-unit, so
			// the shown count is the truncated one: 72.5 h reads 3 days and 0.5 h reads 29
			// minutes. States 0 and 2 count to the next league, 1 counts to its end, and 3 shows
			// the league as inactive.
			foreach ((int state, double hours, string text) in new[]
			{
				(0, 72.5, "3روز تا لیگ بعدی"), (0, 5.5, "5ساعت تا لیگ بعدی"), (0, 0.5, "29 دقیقه تا لیگ بعدی"),
				(1, 50.5, "2 روز تا اتمام لیگ"), (1, 3.5, "3 ساعت تا اتمام لیگ"),
				(2, 49.5, "2 روز تا لیگ بعدی"), (2, 0.75, "44 دقیقه تا لیگ بعدی"), (3, 1, "لیگ غیر فعال است."),
			})
			{
				// All three dates get the same time, so each case holds whichever entry its state
				// reads.
				lt.challengDates = new System.Collections.Generic.List<string> { At(hours), At(hours), At(hours) };
				lt.leagueState = state;
				// Both deltas are zeroed in every round, so no case inherits the previous case's
				// offsets.
				lt.startDeltaTime = lt.endDeltaTime = TimeSpan.Zero;
				lt.timeManag();
				Assert.Equal(text, lt.timerText.GetComponent<Text>().text);
				Assert.Equal(state == 1, lt.playLeagueButton.GetComponent<Button>().enabled);
			}
		}

		[Fact]
		public void HubLeagueButtonsReachLorbeTo()
		{
			Veteran();
			// Without a login, the league button opens the login panel. Its requestReset message
			// leaves exactly one logged error, which is cleared so that NoErrors checks only what
			// follows.
			esc.startLeagueFunc();
			Assert.True(esc.loginPanel.activeSelf);
			// "requestReset" has no receiver: Unity logs it and goes on.
			Assert.Equal(new[] { "SendMessage requestReset has no receiver!" }, UnityHost.Errors);
			UnityHost.Errors.Clear();

			Register("sara", "pw");
			PlayerPrefs.SetInt("isBacktoryLogin", 1);
			PlayerPrefs.SetInt("pLeagueState", 1);
			PlayerPrefs.SetInt("pLeagueLevel", 9);
			// Logged in with a running league, esc reaches the same checker: the level is reset to
			// 1, a score of 1 is sent to topLeague, and one rank row shows sara first.
			esc.leagueChekerFunc();
			UnityHost.Settle();
			Assert.True(esc.leaguePanel.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("pStartLeagu"));
			Assert.Equal(1, PlayerPrefs.GetInt("pLeagueLevel"));
			Assert.Equal(1, server.Leaderboards["topLeague"]["sara"]);
			Assert.Equal(1, lt.contentLeage.transform.childCount);
			Assert.Equal(1, lt.currentRank);

			// leagueLevels copies the stored league arena and next level into pArenaNum and
			// pCurrentLevel before loading level_01.
			PlayerPrefs.SetInt("pLeagueLevel", 3);
			PlayerPrefs.SetInt("pLeagueArenaNum", 4);
			PlayerPrefs.SetInt("pLeagueNextLevel", 33);
			esc.leagueLevels();
			UnityHost.Frame();
			Assert.Equal("level_01", UnityHost.ActiveScene);
			Assert.Equal(4, PlayerPrefs.GetInt("pArenaNum"));
			Assert.Equal(33, PlayerPrefs.GetInt("pCurrentLevel"));
			NoErrors();
		}

		[Fact]
		public void ClaimingAnAchievementSavesToTheServer()
		{
			// With a score of 600, claiming the first achievement saves the list "1-" and a
			// mainData starting at 650, so this claim adds 50 to the score.
			PlayerPrefs.SetInt("pscore", 600);
			Boot();
			Register("sara", "pw");
			PlayerPrefs.SetInt("isBacktoryLogin", 1);
			UnityHost.Named("achivePanel").SetActive(true);
			UnityHost.Frame();
			UnityHost.Named("achive1").GetComponent<achiveItem>().getReward();
			UnityHost.Settle();
			Assert.Equal("1-", (string)server.PlayerData["sara"]["achivFullList"]);
			Assert.StartsWith("650-", (string)server.PlayerData["sara"]["mainData"]);
			NoErrors();
		}

		[Fact]
		public void ClockReadsTheBacktoryLeagueAndPaysByRank()
		{
			// A running league ends 30 hours ahead. With 120 levels in arena 1, the clock reads
			// league 4 and stores 20 as pLeagueTime.
			League["league_state"] = 1;
			League["league_end"] = At(30);
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 120);
			PlayerPrefs.SetInt("isBacktoryLogin", 1);
			PlayerPrefs.SetInt("pSoundStat", 4);
			Boot();
			timeManager tm = GameObject.Find("timeManager").GetComponent<timeManager>();
			Assert.True(tm.soundOn.activeSelf);
			Assert.False(tm.soundOff.activeSelf);
			UnityHost.Settle();
			Assert.Equal(4, tm.currentLeague);
			// Only the first 13 characters, the date and the hour, are compared, so the seconds
			// between the two At calls don't matter.
			Assert.Equal(At(30).Substring(0, 13), tm.challengDates[1].Substring(0, 13));
			Assert.Equal(20, PlayerPrefs.GetInt("pLeagueTime"));
			// The end, set 30 hours ahead, reads as 29 hours.
			Assert.Equal("29 ساعت تا اتمام لیگ", tm.timerText.GetComponent<Text>().text);
			Assert.True(tm.playLeagueButton.GetComponent<Button>().enabled);

			// Rank 1 with a score of 50 in a finished round (state 2) shows the reward button. It
			// pays 600 / 5 * 50 = 120 * 50 = 6000 coins and sets the first-place flag.
			tm.playerRank = 1;
			tm.playerScore = 50;
			tm.leagueState = 2;
			UnityHost.Frame();
			Assert.True(tm.rewardButton.activeSelf);
			tm.rewardGet();
			Assert.Equal(600 / 5 * 50, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(1, PlayerPrefs.GetInt("pFirstInLeague"));
			Assert.False(tm.rewardButton.activeSelf);

			// sounderOffOn(1) stores 1 in pSoundStat, where the boot had 4.
			tm.sounderOffOn(1);
			Assert.Equal(1, PlayerPrefs.GetInt("pSoundStat"));
			NoErrors();
		}
	}
}
