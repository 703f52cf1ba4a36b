/*
 * Checks the account and online features end to end against the local game server. Each test seeds
 * PlayerPrefs and boots the game, then acts through the hub's account object lt and lets queued
 * requests and scene loads finish with UnityHost.Settle. It then compares PlayerPrefs, the player
 * file on disk and the server's stored records. One test each covers registration and login,
 * leaderboard upload and listing, progress backup and restore, the news message, gift codes, and
 * refused or unreachable requests. Gift below fills the gift field, sends it and returns the reply
 * shown.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class AccountTests : Online
	{
		[Fact]
		public void RegisterLogsInSavesThePlayerAndLogOutClearsIt()
		{
			// These keys are read at registration: the expected mainData below begins with this
			// score and coin count.
			PlayerPrefs.SetInt("pscore", 320);
			PlayerPrefs.SetInt("pcurrentCoin", 75);
			PlayerPrefs.SetInt("plastLevelOnlockedA2", 4);
			Boot();
			Register("sara", "1234");
			Assert.True(server.Users.ContainsKey("sara"));
			Assert.True(lt.player.isLogin);
			Assert.Equal("sara", lt.player.userName);
			Assert.Contains("\"isLogin\":true", File.ReadAllText(PlayerFile));
			Assert.False(lt.registerPanel.activeSelf);
			Assert.True(lt.leaderBoardPanel.activeSelf);
			// Expected form: score 320, then coins 75, then two zero fields, joined by dashes.
			Assert.Equal("320-75-0-0", (string)server.PlayerData["sara"]["mainData"]);

			lt.profileTexter();
			Assert.Equal("sara", lt.userIdText.GetComponent<Text>().text);
			Assert.Equal("75", lt.coinText.GetComponent<Text>().text);
			// Two is expected for the seasons text while plastLevelOnlockedA2 was set to 4 before
			// boot.
			Assert.Equal("2", lt.seasonOnlock.GetComponent<Text>().text);

			lt.onLogOut();
			Assert.False(lt.player.isLogin);
			Assert.Contains("\"isLogin\":false", File.ReadAllText(PlayerFile));
			// Logging out also resets pFTimeLoad to 0, besides clearing the login flag in the
			// player file.
			Assert.Equal(0, PlayerPrefs.GetInt("pFTimeLoad"));

			// The login panel's form, then a new start that reads the player back.
			Login2("sara", "1234");
			Assert.True(lt.player.isLogin);
			// A successful login asks for a scene load, which only takes effect after the frame
			// ends; Settle runs it, and the player must still be logged in after the reload.
			UnityHost.Settle();
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			Assert.True(lt.player.isLogin);
			Assert.Equal("sara", lt.player.userName);
			NoErrors();
		}

		[Fact]
		public void TopPlayersAreListedInOrder()
		{
			Boot();
			Register("reza", "pw1");
			PlayerPrefs.SetInt("pscore", 900);
			// Uploads the current score, 900, for board 1 under the logged-in name; Settle waits
			// for the reply before logging out, so the next upload goes under the second name.
			lt.onSendLeaderboard(1);
			UnityHost.Settle();
			lt.onLogOut();
			Register("sara", "pw2");
			PlayerPrefs.SetInt("pscore", 500);
			lt.onSendLeaderboard(1);
			UnityHost.Settle();
			lt.onGetTopPlayers(1);
			UnityHost.Settle();
			// Opened again, the board lists the same rows once.
			lt.onGetTopPlayers(1);
			UnityHost.Settle();
			// Rows are read in child order, so the asserts check display order too: higher score
			// first, ranks counted from 1, and two rows rather than four after two openings.
			rankItem[] rows = Enumerable.Range(0, lt.content.transform.childCount).Select(i => lt.content.transform.GetChild(i).GetComponent<rankItem>()).ToArray();
			Assert.Equal(new[] { "reza", "sara" }, rows.Select(r => r.goUserText.text));
			Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.rank));
			Assert.Equal(new[] { "900", "500" }, rows.Select(r => r.goScoreText.text));
			NoErrors();
		}

		[Fact]
		public void ProgressComesBackFromTheServerAndAZeroLevelWipes()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 42);
			PlayerPrefs.SetInt("plastLevelOnlockedA3", 5);
			PlayerPrefs.SetInt("pscore", 1300);
			PlayerPrefs.SetInt("pcurrentCoin", 210);
			PlayerPrefs.SetInt("pQalatCount", 6);
			PlayerPrefs.SetInt("pChalengEndCount", 2);
			PlayerPrefs.SetString("pAchiveList", "1-4-");
			Boot();
			Register("sara", "1234");
			lt.onSendUserData();
			UnityHost.Settle();

			// Wipes every local key, so each value asserted below must come back from the server
			// copy uploaded just before.
			PlayerPrefs.DeleteAll();
			lt.onGetUserData();
			UnityHost.Settle();
			Assert.Equal(42, PlayerPrefs.GetInt("plastLevelOnlockedA1"));
			// Restoring arena three's level 5 is expected to also set its gift level and
			// activation flag.
			Assert.Equal(5, PlayerPrefs.GetInt("pgiftLevelA3"));
			Assert.Equal(1, PlayerPrefs.GetInt("pArenaThreeActiv"));
			Assert.Equal(1300, PlayerPrefs.GetInt("pscore"));
			Assert.Equal(210, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(6, PlayerPrefs.GetInt("pQalatCount"));
			Assert.Equal(2, PlayerPrefs.GetInt("pChalengEndCount"));
			Assert.Equal("1-4-", PlayerPrefs.GetString("pAchiveList"));
			// A successful restore loads the hub scene.
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			// The new hub's LorbeTo sends the progress again at its start.
			UnityHost.Settle();

			// The server copy now has zero in the first of its seven level fields; the restore is
			// then expected to wipe progress instead of copying it, reset pFTimeLoad and log the
			// player out.
			server.PlayerData["sara"]["levelData"] = "0-0-5-0-0-0-0";
			lt.onGetUserData();
			UnityHost.Settle();
			Assert.Equal(0, PlayerPrefs.GetInt("pscore"));
			Assert.False(PlayerPrefs.HasKey("plastLevelOnlockedA3"));
			Assert.Equal(0, PlayerPrefs.GetInt("pFTimeLoad"));
			Assert.Contains("\"isLogin\":false", File.ReadAllText(PlayerFile));
			NoErrors();
		}

		[Fact]
		public void NewerMessageShowsOnceAndOpensItsLink()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 3);
			Boot();
			UnityHost.Settle();
			Assert.True(lt.messageBox.activeSelf);
			Assert.Equal("مراحل تازه اضافه شد!", lt.messageTextObject.GetComponent<Text>().text);
			// The box shows once: after this number is stored, the boot at the end no longer opens
			// it.
			Assert.Equal(2, PlayerPrefs.GetInt("pmessageNumber"));
			// bUpdate closes the box and opens the message's link, which lands in
			// Application.OpenedUrls.
			lt.bUpdate();
			Assert.False(lt.messageBox.activeSelf);
			Assert.Equal("https://example.org/news", Application.OpenedUrls.Last());

			Boot();
			UnityHost.Settle();
			Assert.False(lt.messageBox.activeSelf);
			NoErrors();
		}

		/// <summary>
		/// Types a code into the gift field, sends it, waits for the reply and returns the text
		/// shown, which stays empty when no reply comes.
		/// </summary>
		string Gift(string code)
		{
			lt.giftInput.text = code;
			lt.onGetGift();
			UnityHost.Settle();
			return lt.giftText.GetComponent<Text>().text;
		}

		[Fact]
		public void GiftCodesPayOnceAndTellWhyNot()
		{
			PlayerPrefs.SetInt("pcurrentCoin", 10);
			Boot();
			Register("sara", "1234");
			// HEDIYE100 adds 100 coins to the 10 set before boot (110), three free helps and two
			// refreshes, and records gift index 1 as used.
			Assert.Equal("100 سکه - 3 آیتم رایگان ", Gift("HEDIYE100"));
			Assert.Equal(110, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(3, PlayerPrefs.GetInt("pFreeHelpCount"));
			Assert.Equal(2, PlayerPrefs.GetInt("pRefreshHelpCount"));
			Assert.Equal("1-", PlayerPrefs.GetString("pGiftIndexList"));
			Assert.Equal("این کد هدیه قبلا استفاده شده", Gift("HEDIYE100"));
			Assert.Equal(110, PlayerPrefs.GetInt("pcurrentCoin"));
			// YALDA adds five free helps (3 to 8) and appends index 2; coins stay at 110.
			Assert.Equal("شب یلدا مبارک", Gift("YALDA"));
			Assert.Equal(8, PlayerPrefs.GetInt("pFreeHelpCount"));
			Assert.Equal("1-2-", PlayerPrefs.GetString("pGiftIndexList"));
			// A spent code and an unknown code each get their own reply and pay nothing.
			Assert.Equal("این کد هدیه تمام شده", Gift("TAMAM"));
			Assert.Equal("این کد هدیه وجود ندارد", Gift("NOPE"));
			Assert.Equal(110, PlayerPrefs.GetInt("pcurrentCoin"));
			NoErrors();
		}

		[Fact]
		public void ServerErrorsAndSilenceLeaveTheKeysAsTheyWere()
		{
			PlayerPrefs.SetInt("pFTimeLoad", 1);
			PlayerPrefs.SetInt("plastLevelOnlockedA1", 5);
			PlayerPrefs.SetInt("pcurrentCoin", 10);
			Boot();
			Register("sara", "1234");
			// A taken name and a wrong password are refused.
			lt.onLogOut();
			// Registering a taken name and logging in with a wrong password both leave the player
			// logged out and the hub scene in place.
			Register("sara", "other");
			Assert.False(lt.player.isLogin);
			Login2("sara", "wrong");
			Assert.False(lt.player.isLogin);
			Assert.Contains("\"isLogin\":false", File.ReadAllText(PlayerFile));
			Assert.Equal("LevelManager", UnityHost.ActiveScene);

			// No server at all: nothing changes.
			Login2("sara", "1234");
			UnityHost.Settle();
			Assert.True(lt.player.isLogin);
			// Port 1 on the local host has no listener, so every request from here fails: the gift
			// reply stays empty and the restore keeps coins at 10, score at 77 and arena one at 5.
			LorbeTo.LorbeTo.URL = "http://127.0.0.1:1/game/";
			PlayerPrefs.SetInt("pscore", 77);
			Assert.Equal("", Gift("HEDIYE100"));
			lt.onGetUserData();
			UnityHost.Settle();
			Assert.Equal(10, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(77, PlayerPrefs.GetInt("pscore"));
			Assert.Equal(5, PlayerPrefs.GetInt("plastLevelOnlockedA1"));
			NoErrors();
		}
	}
}
