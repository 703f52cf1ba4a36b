/*
 * Plays normal levels in level_01 as a user would. It covers the puzzle built from the arena's
 * word list, swipes that select letters and send found words to their answer slots, and bonus
 * words counted in a book that pays at five. It also covers the win, which unlocks and pays only
 * for the newest level. Open stores the arena, level and unlock keys before loading, and FirstTap
 * closes the video-hint offer so that swipes reach the grid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class PlayTests : Level
	{
		[Fact]
		public void BuildsThePuzzleFromTheStoredLevel()
		{
			Open(1, 8);
			// Level 8 is the eighth line of arena 1's word file, with the carriage return cut and
			// the answers split on '-'.
			string line = Example.Scenes.ArenaWords()[0].text.Split('\n')[7].TrimEnd('\r');
			Assert.Equal(line.Split('-'), gm.javabha);
			// The grid holds tabSize squared cells. jACell maps each answer letter, in order, to
			// its cell, and each such cell neighbours the previous one.
			Assert.Equal(gm.tabSize * gm.tabSize, gm.javabLockList.Count);
			string all = string.Concat(gm.javabha);
			Assert.Equal(all.Length, gm.jACell.Count);
			for (int i = 0; i < all.Length; i++)
			{
				horoof h = gm.javabLockList[gm.jACell[i]].GetComponent<horoof>();
				Assert.Equal(all[i].ToString(), h.harf);
				Assert.Equal(h.harf, h.harfTexMesh.GetComponent<TextMesh>().text);
				if (i > 0) Assert.Contains(gm.jACell[i], gm.javabLockList[gm.jACell[i - 1]].GetComponent<horoof>().neighborList);
			}
			Assert.Equal(all.Length, gm.javabFull.Count);
			// Of the filler cells, the first levelType are red.
			Assert.Equal(gm.levelType, gm.rahnamaJavabQalat.Take(gm.levelType).Count(c => c.GetComponent<SpriteRenderer>().color == Color.red));
			Assert.Equal("8", gm.levelText.GetComponent<Text>().text);
			NoErrors();
		}
	
		[Fact]
		public void SwipedAnswerFliesToItsSlotsAndShortSwipeIsReleased()
		{
			Open(1, 8);
			FirstTap();
			var cells = AnswerCells(0);
			// Held over the letters: selected, sounded, previewed and trailed by the line.
			foreach (GameObject c in cells)
			{
				Vector3 p = Screen(c);
				Input.SetPointer(p.x, p.y, true);
				UnityHost.Frame();
			}
			Assert.Equal(cells, gm.javabSelect);
			Assert.Equal(gm.javabha[0], gm.javabView.GetComponent<Text>().text);
			Assert.All(cells, c => Assert.Equal(1, c.GetComponent<AudioSource>().oneShots));
			Assert.True(GameObject.Find("drawLine").GetComponent<LineRenderer>().positionCount > 0);
			// Letting go on the last letter stores the answer in DJavabha and marks it found. Its
			// cells turn yellow and fly into their slots to within 0.01 units.
			Input.SetPointer(Screen(cells.Last()).x, Screen(cells.Last()).y, false);
			UnityHost.Frame();
			Assert.Equal(gm.javabha[0], gm.DJavabha[0]);
			Assert.Equal(1, gm.javabState[0]);
			Assert.Empty(gm.javabSelect);
			Assert.All(cells, c => Assert.Equal(Color.yellow, c.GetComponent<SpriteRenderer>().color));
			Assert.True(UnityHost.RunUntil(() => cells.Select((c, i) => Vector2.Distance(c.transform.position, gm.javabFull[i].transform.position)).Max() < 0.01f, 400));
			Assert.NotNull(GameObject.Find("typo(Clone)"));

			// A one-cell swipe on an untouched filler is shorter than minJavab, so it is refused
			// with a message and the cell is released.
			GameObject filler = gm.rahnamaJavabQalat.First(c => c.activeSelf && c.GetComponent<horoof>().touchSelected == 0);
			Swipe(new[] { filler });
			Assert.Equal("کلمه باید حداقل " + gm.minJavab + " حرف داشته باشد", gm.javabView.GetComponent<Text>().text);
			Assert.Empty(gm.javabSelect);
			Assert.Equal(0, filler.GetComponent<horoof>().touchSelected);
			NoErrors();
		}

		/// Arena 1, level 1 holds نان and سیب, whose letters also spell the bonus word ناب.
		GameObject[] BonusCells() { return new[] { AnswerCells(0)[0], AnswerCells(0)[1], AnswerCells(1)[2] }; }

		[Fact]
		public void BonusWordIsKeptOnceAndAFullBookPays()
		{
			// The book stands at 4 with 30 coins, so this bonus word fills it to 5, which pays 10
			// coins and sets the book back to 0.
			PlayerPrefs.SetInt("pHideCounters", 4);
			PlayerPrefs.SetInt("pcurrentCoin", 30);
			Open(1, 1, unlocked: 2);
			FirstTap();
			Swipe(BonusCells());
			// The record is made of "file-index." pairs: here file 0 and the word's place in the
			// first bonus list.
			int index = Example.Scenes.BonusWords()[0].text.Split('-').ToList().IndexOf("ناب");
			Assert.Equal("0-" + index + ".", PlayerPrefs.GetString("pHideWordsAllState"));
			// The trail reaches the book, which counts the word and, full at 5, pays 10 and starts again.
			Assert.True(UnityHost.RunUntil(() => PlayerPrefs.GetInt("pcurrentCoin") == 40, 400));
			Assert.Equal(0, PlayerPrefs.GetInt("pHideCounters"));

			// The same word again is refused as already found, and the record is unchanged.
			Swipe(BonusCells());
			Assert.Equal("این کلمه قبلا پیدا شده است!", gm.javabView.GetComponent<Text>().text);
			Assert.Equal("0-" + index + ".", PlayerPrefs.GetString("pHideWordsAllState"));

			// These three letters make no bonus word: the send button is enabled and the book
			// stays at 0.
			Swipe(new[] { AnswerCells(0)[0], AnswerCells(0)[2], AnswerCells(1)[1] });
			Assert.True(gm.bSendExWord.GetComponent<Button>().enabled);
			UnityHost.Frames(400);
			Assert.Equal(0, PlayerPrefs.GetInt("pHideCounters"));

			// In the league a full book also adds 14 s to the level's time.
			PlayerPrefs.SetInt("pHideCounters", 4);
			PlayerPrefs.SetString("pHideWordsAllState", "");
			// In the league, a full book also adds 10 to the score, besides the coins.
			OpenLeague(2, level: 1);
			int time = gm.maxLTime, score = PlayerPrefs.GetInt("pscore");
			Swipe(BonusCells());
			Assert.True(UnityHost.RunUntil(() => PlayerPrefs.GetInt("pcurrentCoin") == 50, 400));
			Assert.Equal(score + 10, PlayerPrefs.GetInt("pscore"));
			Assert.Equal(time + 14, gm.maxLTime);
			Assert.True(gm.rewPop.activeSelf);
			Assert.Equal("+ 14 s", gm.rewPop.GetComponentInChildren<Text>().text);
			NoErrors();
		}

		[Fact]
		public void LastAnswerWinsAndPaysOnlyTheNewestLevel()
		{
			PlayerPrefs.SetInt("pcurrentCoin", 100);
			PlayerPrefs.SetInt("pscore", 300);
			// Level 6 is the newest unlocked level, so winning unlocks 7, moves the gift mark to 7
			// and pays coinPlus and scorePlus once.
			Open(1, 6);
			FirstTap();
			for (int k = 0; k < gm.javabha.Count; k++) Find(k);
			Assert.True(gm.pausePanel.activeSelf);
			Assert.Equal(7, PlayerPrefs.GetInt("plastLevelOnlockedA1"));
			Assert.Equal(7, PlayerPrefs.GetInt("pgiftLevelA1"));
			Assert.Equal(100 + gm.coinPlus, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(300 + gm.scorePlus, PlayerPrefs.GetInt("pscore"));
			// The counters count up to the new totals.
			Assert.True(UnityHost.RunUntil(() => gm.coinText.GetComponent<Text>().text == (100 + gm.coinPlus).ToString(), 2000));

			// Restarting after a win opens the next level, 7.
			gm.restartLev();
			WaitForPuzzle();
			Assert.Equal(7, gm.level);

			// Replaying level 3 when 8 is unlocked pays nothing and keeps the unlock, but still
			// moves the current level to 4.
			Open(1, 3, unlocked: 8, gift: 8);
			int coins = PlayerPrefs.GetInt("pcurrentCoin"), score = PlayerPrefs.GetInt("pscore");
			FirstTap();
			for (int k = 0; k < gm.javabha.Count; k++) Find(k);
			Assert.True(gm.pausePanel.activeSelf);
			Assert.Equal(coins, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.Equal(score, PlayerPrefs.GetInt("pscore"));
			Assert.Equal(8, PlayerPrefs.GetInt("plastLevelOnlockedA1"));
			Assert.Equal(4, PlayerPrefs.GetInt("pCurrentLevel"));

			// After the arena's last level, next goes back to the level select.
			Open(7, 40);
			// Level 40 is the last level of arena 7.
			Assert.Equal(40, gm.allLevelCount[6]);
			FirstTap();
			for (int k = 0; k < gm.javabha.Count; k++) Find(k);
			gm.restartLev();
			UnityHost.Frame();
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			NoErrors();
		}
	}
}
