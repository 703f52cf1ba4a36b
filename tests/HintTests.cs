/*
 * Exercises the puzzle's hints on the level opened by Open(1, 8). It checks each hint's price in
 * coins, score or free counts, what the hint reveals or marks red, and the shop fallback when
 * coins run short. It also reaches the rewarded-video hint by a pointer press on its button.
 * Landed waits until the hint's flying letter clones are gone, so reveals are checked only after
 * their animation ends.
 */
using System.Linq;
using TapsellSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class HintTests : Level
	{
		bool Landed() { return GameObject.Find("dorost(Clone)") == null && GameObject.Find("qalat(Clone)") == null; }

		[Fact]
		public void HintsRevealOrMarkAndTakeTheirPrice()
		{
			PlayerPrefs.SetInt("pcurrentCoin", 200);
			PlayerPrefs.SetInt("pscore", 50);
			PlayerPrefs.SetInt("pFreeHelpCount", 1);
			PlayerPrefs.SetInt("pRefreshHelpCount", 1);
			Open(1, 8);
			int shown() => gm.rahnamaJavab.Count(h => h.activeSelf);
			int before = shown();

			// The free hint uses the one free help and costs a point of score, 50 to 49, then
			// reveals one more answer cell.
			gm.freeHelpDorost();
			Assert.Equal(0, PlayerPrefs.GetInt("pFreeHelpCount"));
			Assert.Equal(49, PlayerPrefs.GetInt("pscore"));
			Assert.True(UnityHost.RunUntil(Landed, 400));
			Assert.Equal(before + 1, shown());

			// Costs 60 coins (200 to 140) and must leave at least one whole word revealed.
			gm.rahnamaOneDorost();
			Assert.Equal(140, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.True(UnityHost.RunUntil(Landed, 400));
			Assert.Contains(Enumerable.Range(0, gm.javabha.Count), k =>
			{
				// Word k's cells start after all earlier words' letters: with words of 3 and 4
				// letters, word 1 uses cells 3 to 6.
				int start = gm.javabha.Take(k).Sum(w => w.Length);
				return gm.rahnamaJavab.Skip(start).Take(gm.javabha[k].Length).All(h => h.activeSelf);
			});

			int red() => gm.rahnamaJavabQalat.Count(c => c.GetComponent<SpriteRenderer>().color == Color.red);
			int redBefore = red();
			// Costs 25 coins (140 to 115), disables its button and marks more wrong letters red.
			gm.rahnamaQalatHazf();
			Assert.Equal(115, PlayerPrefs.GetInt("pcurrentCoin"));
			Assert.False(gm.qalatButton.GetComponent<Button>().enabled);
			Assert.True(UnityHost.RunUntil(Landed, 400));
			Assert.True(red() > redBefore);

			gm.refreshHelp();
			Assert.Equal(0, PlayerPrefs.GetInt("pRefreshHelpCount"));
			// After a refresh exactly the first levelType letters are red, and every letter comes
			// from the example's alphabet.
			Assert.Equal(gm.levelType, gm.rahnamaJavabQalat.Take(gm.levelType).Count(c => c.GetComponent<SpriteRenderer>().color == Color.red));
			Assert.All(gm.rahnamaJavabQalat, c => Assert.Contains(c.GetComponent<horoof>().harf, Example.Scenes.Letters));

			PlayerPrefs.SetInt("pcurrentCoin", 20);
			UnityHost.Frame();
			// With 20 coins this hint can't be paid: the shop opens, victoryState becomes 1 and
			// coins are untouched.
			gm.rahnamaSumDorost();
			Assert.True(gm.shopPanel.activeSelf);
			Assert.Equal(1, gm.victoryState);
			Assert.Equal(20, PlayerPrefs.GetInt("pcurrentCoin"));
			NoErrors();
		}

		[Fact]
		public void RewardedVideoShowsTheFirstLetterOfTheFirstUnfoundWord()
		{
			Open(1, 8);
			Assert.NotNull(gm.videoHelpButton);
			Vector3 p = Screen(gm.videoHelpButton);
			// Presses just right of the button's screen position, then releases once the panel has
			// opened.
			Input.SetPointer(p.x + 10, p.y, true);
			UnityHost.Frame();
			Assert.True(gm.videoHelpPanel.activeSelf);
			Input.SetPointer(p.x + 10, p.y, false);
			// The ad arrives and the play button opens.
			Assert.True(UnityHost.RunUntil(() => gm.videoPlayButton.GetComponent<Button>().enabled, 10));
			gm.videoPlay();
			Assert.True(UnityHost.RunUntil(() => !gm.videoHelpPanel.activeSelf, 10));
			Assert.False(gm.videoHelpButton.activeSelf);
			Assert.Equal(0, gm.victoryState);
			Assert.True(UnityHost.RunUntil(Landed, 400));
			Assert.True(gm.rahnamaJavab[0].activeSelf);
			NoErrors();
		}
	}
}
