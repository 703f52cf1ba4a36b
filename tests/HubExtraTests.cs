/*
 * Covers hub features beyond the arenas: the seven-step daily challenge, achievements and their
 * claim list, and the start menu's buttons with their open counters. The tests move between hub,
 * level and menu scenes. They solve whole puzzles with WinAll and read panel state through
 * UnityHost.Named and the escManager esc.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class HubExtraTests : Hub
	{
		static dailyChallangeLevel Step(int n) { return UnityHost.Named("dailyLevel" + n).GetComponent<dailyChallangeLevel>(); }

		void WinAll()
		{
			FirstTap();
			// If the daily help panel opened on the first tap, swiping is re-enabled through
			// sendEnableSwipe before it is hidden, so every word can then be found.
			if (gm.dailyHelpPanel.activeSelf) { gm.dailyHelpPanel.GetComponent<helpManage>().sendEnableSwipe(); gm.dailyHelpPanel.SetActive(false); }
			for (int k = 0; k < gm.javabha.Count; k++) Find(k);
		}

		[Fact]
		public void DailyChallengeOpensStepByStepAndPaysAtTheSeventh()
		{
			// With arena one at level 20 the daily check shows a message instead of the challenge;
			// at 40 below the challenge panel opens.
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 20);
			Boot();
			esc.dailyChekerFunc();
			Assert.True(esc.messagePanel.activeSelf);
			Assert.False(esc.dailyChallangePanel.activeSelf);

			PlayerPrefs.SetInt("plastLevelOnlockedA1", 40);
			Boot();
			esc.dailyChekerFunc();
			Assert.True(esc.dailyChallangePanel.activeSelf);
			UnityHost.Frame();
			// Each step shows its own number, and only step 1 is open at first.
			Assert.Equal("3", Step(3).levelText.GetComponent<Text>().text);
			Assert.True(Step(1).GetComponent<Button>().enabled);
			Assert.False(Step(2).GetComponent<Button>().enabled);
			// The first seven dash-separated fields are the step levels: step 1 plays days[0], and
			// winning it stores days[1] as the current level.
			int[] days = PlayerPrefs.GetString("pLevelNumberChalange").Split('-').Take(7).Select(int.Parse).ToArray();
			Step(1).goToLevel();
			WaitForPuzzle();
			Assert.Equal(1, gm.gameType);
			Assert.Equal(days[0], gm.level);
			WinAll();
			// Winning step 1 unlocks step 2.
			Assert.Equal(2, PlayerPrefs.GetInt("pLastUnlocChallangeLevel"));
			Assert.Equal(days[1], PlayerPrefs.GetInt("pCurrentLevel"));

			// Back in the hub the second step is open.
			gm.levelLoaderScene();
			UnityHost.Frames(2);
			esc.dailyChekerFunc();
			UnityHost.Frame();
			Assert.True(Step(2).GetComponent<Button>().enabled);
			Assert.False(Step(3).GetComponent<Button>().enabled);

			// The seventh step pays.
			PlayerPrefs.SetInt("pLevNumChalange", 7);
			// From coins 10 and score 20, the seventh win adds 450 to each (460 and 470), gives 15
			// free and refresh helps, marks the challenge ended once and leaves no next level.
			PlayerPrefs.SetInt("pcurrentCoin", 10);
			PlayerPrefs.SetInt("pscore", 20);
			PlayerPrefs.SetInt("pDailyHelpCount", 7);
			// Drops the reference to the previous scene's game manager before the level scene is
			// started directly.
			gm = null;
			UnityHost.LoadFirstScene("level_01");
			WaitForPuzzle();
			WinAll();
			Assert.Equal(460, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(470, PlayerPrefs.GetInt("pscore"));
			Assert.Equal(15, PlayerPrefs.GetInt("pFreeHelpCount"));
			Assert.Equal(15, PlayerPrefs.GetInt("pRefreshHelpCount"));
			Assert.Equal(1, PlayerPrefs.GetInt("pChallangeEnd"));
			Assert.Equal(1, PlayerPrefs.GetInt("pChalengEndCount"));
			Assert.False(gm.bNextLevel.GetComponent<Button>().enabled);

			gm.levelLoaderScene();
			UnityHost.Frames(2);
			esc.dailyChekerFunc();
			// After the challenge has ended, the daily check only shows a message.
			Assert.Equal("روزانه یک بار میتوانید در این چالش شرکت کنید!", esc.messageText.GetComponent<Text>().text);
			NoErrors();
		}

		static achiveItem Entry(int index) { return UnityHost.Named("achive" + index).GetComponent<achiveItem>(); }

		[Fact]
		public void AchievementsAreClaimableOnceAndAnnouncedAfterAWin()
		{
			// Score 600, arena two reached and achievement 3 already claimed.
			PlayerPrefs.SetInt("pscore", 600);
			PlayerPrefs.SetInt("plastLevelOnlockedA2", 1);
			PlayerPrefs.SetString("pAchiveList", "3-");
			Boot();
			GameObject panel = UnityHost.Named("achivePanel");
			panel.SetActive(true);
			UnityHost.Frame();
			achiveItem score = Entry(1), season = Entry(3), coins = Entry(2);
			// Claimable entries sort first and claimed ones last: the score entry sits at index 0
			// with 1 on its badge, the claimed season entry is last with a green button, and the
			// coin entry can't be claimed.
			Assert.True(score.rewardButton.GetComponent<Button>().enabled);
			Assert.Equal(0, score.transform.GetSiblingIndex());
			Assert.Equal("دریافت شده", season.rewardButtonText.GetComponent<Text>().text);
			Assert.Equal(Color.green, season.rewardButton.GetComponent<Image>().color);
			Assert.Equal(panel.transform.childCount - 1, season.transform.GetSiblingIndex());
			Assert.False(coins.rewardButton.GetComponent<Button>().enabled);
			Assert.Equal("1", score.notificAchive.GetComponent<Text>().text);

			// Claiming adds 50 to the score (600 to 650), appends 1 to the list and turns the
			// button green and off.
			score.getReward();
			Assert.Equal(650, PlayerPrefs.GetInt("pscore"));
			Assert.Equal("3-1-", PlayerPrefs.GetString("pAchiveList"));
			Assert.False(score.rewardButton.GetComponent<Button>().enabled);
			Assert.Equal(Color.green, score.rewardButton.GetComponent<Image>().color);
			Assert.NotNull(GameObject.Find("achivePop(Clone)"));

			// A win that passes the first score milestone announces it.
			PlayerPrefs.SetInt("pscore", 90);
			Open(1, 6);
			FirstTap();
			for (int k = 0; k < gm.javabha.Count; k++) Find(k);
			Assert.True(gm.winMessagePanel.activeSelf);
			Assert.Equal("1   دستاورد جدید باز شد!", gm.winMessageText.GetComponent<Text>().text);
			Assert.Equal(1, PlayerPrefs.GetInt("pScoreAchiveLast"));
			NoErrors();
		}

		[Fact]
		public void ClaimedListsAreReadByIndex()
		{
			Boot();
			achiveItem item = Entry(7);
			// achiveIndexCheker gives 2 when 7 is a whole dash-separated entry of the list and 1
			// otherwise: 70 in 3-70- and 17 in 17- don't count, and an empty list gives 1.
			foreach ((string list, int result) in new[] { ("", 1), ("3-70-", 1), ("3-7-", 2), ("7-", 2), ("17-", 1) })
			{
				item.achiveList = list;
				Assert.Equal(result, item.achiveIndexCheker());
			}
		}

		static GameObject MenuButton(int type) { return GameObject.Find("menuButton" + type); }

		[Fact]
		public void MenuButtonsOpenTheirPanelsAndCountersRise()
		{
			UnityHost.LoadFirstScene("menu_01");
			UnityHost.Frame();
			Assert.False(UnityHost.Named("freeCoinPanel").activeSelf);
			// Menu buttons react to OnMouseUp; button 1 opens the free-coin panel without the
			// pop-up and turns off button 4's collider.
			MenuButton(1).SendMessage("OnMouseUp");
			Assert.True(UnityHost.Named("freeCoinPanel").activeSelf);
			Assert.False(UnityHost.Named("popUp").activeSelf);
			Assert.False(MenuButton(4).GetComponent<CircleCollider2D>().enabled);
			MenuButton(3).SendMessage("OnMouseUp");
			Assert.True(UnityHost.Named("shopPanel").activeSelf);
			MenuButton(4).SendMessage("OnMouseUp");
			Assert.True(UnityHost.Named("helpPanel").activeSelf);
			MenuButton(6).SendMessage("OnMouseUp");
			Assert.True(UnityHost.Named("settingPanel").activeSelf);

			// The scoreboard asks for a name of four letters or more first; the name is kept.
			MenuButton(7).SendMessage("OnMouseUp");
			Assert.True(UnityHost.Named("inputField").activeSelf);
			Assert.False(UnityHost.Named("scoreCanvas").activeSelf);
			// Typing the name and letting a frame pass lets the second press open the scoreboard
			// and store the name in pinputName.
			UnityHost.Named("inputName").GetComponent<Text>().text = "سپیده";
			UnityHost.Frame();
			MenuButton(7).SendMessage("OnMouseUp");
			Assert.True(UnityHost.Named("scoreCanvas").activeSelf);
			Assert.Equal("سپیده", PlayerPrefs.GetString("pinputName"));

			// Button 2 goes to the hub scene.
			MenuButton(2).SendMessage("OnMouseUp");
			UnityHost.Frame();
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			// Opens panels 1 to 6 once and panel 1 again, so the shop count (type 1) reaches 2 and
			// each of the others 1.
			for (int t = 1; t <= 6; t++) esc.panelOpend(t);
			esc.panelOpend(1);
			Assert.Equal(2, PlayerPrefs.GetInt("pShopOpenCount"));
			foreach (string key in new[] { "pAboutOpenCount", "pAchiveOpenCount", "pLeaderOpenCount", "pChalengOpenCount", "pLeagueOpenCount" })
				Assert.Equal(1, PlayerPrefs.GetInt(key));

			// Back in the menu the name field is filled again from the stored name; button 5 then
			// asks the application to quit.
			GameObject.Find("backToMenu").SendMessage("OnMouseUp");
			UnityHost.Frames(2);
			Assert.Equal("menu_01", UnityHost.ActiveScene);
			Assert.Equal("سپیده", UnityHost.Named("inputName").GetComponent<Text>().text);
			MenuButton(5).SendMessage("OnMouseUp");
			Assert.True(Application.quitRequested);
			NoErrors();
		}
	}
}
