// The hub's online part: LorbeTo (account, leaderboards, cloud save, messages, gifts, league) with its
// panels, inputs, texts and rank prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		static GameObject RankRow(string name)
		{
			// Builds a template row with rankItem and three Text children, rank, user and score.
			// It serves both pfRankItem and pfLeagueRankItem.
			return UnityHost.Asset(() =>
			{
				GameObject row = Ui(name, null, true, typeof(rankItem));
				rankItem r = row.GetComponent<rankItem>();
				r.goRankText = Label("rank", row.transform).GetComponent<Text>();
				r.goUserText = Label("user", row.transform).GetComponent<Text>();
				r.goScoreText = Label("score", row.transform).GetComponent<Text>();
				return row;
			});
		}

		/// <summary>
		/// Puts LorbeTo on its own root object and links it both ways with escManager. All three of
		/// esc's manager fields point to the LorbeTo object, and lt.escObj points to esc's object.
		/// esc's panels and leagueIcon must be assigned before this call, because lt copies them
		/// and hangs children on their transforms. LevelManager does that first.
		/// </summary>
		static LorbeTo.LorbeTo Online(Transform canvas, escManager esc)
		{
			GameObject obj = Obj("LorbeTo");
			LorbeTo.LorbeTo lt = obj.AddComponent<LorbeTo.LorbeTo>();
			esc.backtoryManager = esc.lorbeToManager = esc.lorbeToManag = obj;
			lt.escObj = esc.gameObject;
			// ToList gives lt its own copy, so changing lt.levelCount leaves esc.levelCount
			// unchanged.
			lt.levelCount = esc.levelCount.ToList();
			// Holds three empty dates; timeManager later gets its own separate list of three.
			lt.challengDates = new List<string> { "", "", "" };
			lt.leaguePanel = esc.leaguePanel;
			lt.loginPanel = esc.loginPanel;
			lt.registerPanel = esc.registerPanel;
			lt.leagueIcon = esc.leagueIcon;
			lt.errorText2 = esc.errorText2;
			lt.messagePanel = esc.messagePanel;
			lt.messageText = esc.messageText;
			lt.startCanvas = esc.startCanvas;

			lt.profilePanel = Panel("profilePanel", canvas);
			lt.leaderBoardPanel = Panel("leaderBoardPanel", canvas);
			lt.leagueIconTab = Button("leagueIconTab", esc.leaguePanel.transform);
			// Each error panel is a child of its register or login panel, so it hides along with
			// that panel.
			lt.registerErrorPanel = Panel("registerErrorPanel", esc.registerPanel.transform);
			lt.registerErrorText = Label("registerErrorText", lt.registerErrorPanel.transform).GetComponent<Text>();
			lt.loginErrorPanel = Panel("loginErrorPanel", esc.loginPanel.transform);
			lt.loginErrorText = Label("loginErrorText", lt.loginErrorPanel.transform).GetComponent<Text>();
			Transform reg = esc.registerPanel.transform, log = esc.loginPanel.transform;
			// Five inputs go on the register panel, three on the login panel and three on the
			// profile panel.
			lt.mobileNumber = Input("mobileNumber", reg);
			lt.emailInput = Input("emailInput", reg);
			lt.usernameInput = Input("usernameInput", reg);
			lt.passwordInput = Input("passwordInput", reg);
			lt.confirmPasswordInput = Input("confirmPasswordInput", reg);
			lt.logeUsernameInput = Input("logeUsernameInput", log);
			lt.LogePasswordInput = Input("LogePasswordInput", log);
			lt.oldPassInput = Input("oldPassInput", lt.profilePanel.transform);
			lt.newPassInput = Input("newPassInput", lt.profilePanel.transform);
			lt.confirmNewPassInput = Input("confirmNewPassInput", lt.profilePanel.transform);
			lt.forgetUsernameInput = Input("forgetUsernameInput", log);

			Transform league = esc.leaguePanel.transform;
			lt.timerText = Label("leagueTimerText", league);
			lt.playLeagueButton = Button("playLeagueButton", league);
			// The league's reward button starts hidden, and the reward message panel starts
			// inactive.
			lt.rewardButton = Button("rewardButton", league, false);
			lt.rewardmessagePanel = Panel("rewardmessagePanel", canvas);
			lt.rCoinText = Label("rCoinText", lt.rewardmessagePanel.transform);
			lt.rScoreText = Label("rScoreText", lt.rewardmessagePanel.transform);
			lt.rRHText = Label("rRHText", lt.rewardmessagePanel.transform);
			lt.rFHText = Label("rFHText", lt.rewardmessagePanel.transform);
			lt.parenterLeagueReward = Ui("parenterLeagueReward", league);
			lt.pop = Popup("leaguePop");
			lt.contentLeage = Ui("contentLeage", league);
			lt.pfLeagueRankItem = RankRow("leagueRankItem");

			lt.messageBox = Panel("messageBox", canvas);
			lt.messageTextObject = Label("messageBoxText", lt.messageBox.transform);

			Transform board = lt.leaderBoardPanel.transform;
			lt.pfRankItem = RankRow("rankItem");
			// The leaderboard panel holds three separate content containers.
			lt.content = Ui("content", board);
			lt.content2 = Ui("content2", board);
			lt.content3 = Ui("content3", board);

			GameObject giftPanel = Panel("giftPanel", canvas);
			lt.giftInput = Input("giftInput", giftPanel.transform);
			// giftText starts inactive because Label is passed active false.
			lt.giftText = Label("giftText", giftPanel.transform, "", false);

			Transform profile = lt.profilePanel.transform;
			// All profile texts are children of the profile panel, which starts inactive.
			lt.coinText = Label("profileCoin", profile);
			lt.scoreText = Label("profileScore", profile);
			lt.rHelpText = Label("profileRHelp", profile);
			lt.fHelpText = Label("profileFHelp", profile);
			lt.seasonOnlock = Label("profileSeason", profile);
			lt.chalengEnd = Label("profileChalengEnd", profile);
			lt.totalLevelText = Label("profileTotalLevel", profile);
			lt.topLeagueText = Label("profileTopLeague", profile);
			lt.topLeagueFText = Label("profileTopLeagueF", profile);
			lt.topLeagueSText = Label("profileTopLeagueS", profile);
			lt.topLeagueTText = Label("profileTopLeagueT", profile);
			lt.userIdText = Label("profileUserId", profile);
			lt.userLevelText = Label("profileUserLevel", profile);
			return lt;
		}

		/// The league's countdown and reward from the Backtory backend, and the sound buttons.
		static void LeagueClock(Transform canvas, LorbeTo.LorbeTo lt)
		{
			// timeManager shares playLeagueButton, leagueIcon, leagueIconTab and
			// parenterLeagueReward with lt, so lt must already be built; LevelManager passes
			// Online's result straight in. Its timer text, reward button and message panel are its
			// own objects, separate from lt's.
			timeManager tm = Obj("timeManager").AddComponent<timeManager>();
			Transform league = lt.leaguePanel.transform;
			tm.challengDates = new List<string> { "", "", "" };
			tm.timerText = Label("timeManagerText", league);
			tm.playLeagueButton = lt.playLeagueButton;
			tm.rewardButton = Button("timeRewardButton", league, false);
			tm.leagueIcon = lt.leagueIcon;
			tm.leagueIconTab = lt.leagueIconTab;
			// These sound buttons are separate objects from the ones Level builds for gameManager.
			tm.soundOn = Button("soundOn", canvas);
			tm.soundOff = Button("soundOff", canvas);
			tm.messagePanel = Panel("timeRewardPanel", canvas);
			tm.message1 = Label("timeMessage1", tm.messagePanel.transform);
			tm.message2 = Label("timeMessage2", tm.messagePanel.transform);
			tm.rCoinText = Label("timeRCoin", tm.messagePanel.transform);
			tm.rScoreText = Label("timeRScore", tm.messagePanel.transform);
			tm.rRHText = Label("timeRRH", tm.messagePanel.transform);
			tm.rFHText = Label("timeRFH", tm.messagePanel.transform);
			tm.messagerText = Label("timeMessager", canvas);
			tm.pop = Popup("timePop");
			tm.parenterLeagueReward = lt.parenterLeagueReward;
		}
	}
}
