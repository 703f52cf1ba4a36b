using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// Drives level_01 as a player: keys as LevelSet.goToLevel stores them, the pointer over tiles.
	public abstract class Level : Game
	{
		protected gameManager gm;

		protected void Open(int arena, int level, int unlocked = -1, int gift = -1, int gameType = 0)
		{
			PlayerPrefs.SetInt(" pGameType", gameType);
			PlayerPrefs.SetInt("pArenaNum", arena);
			PlayerPrefs.SetInt("pCurrentLevel", level);
			PlayerPrefs.SetInt("plastLevelOnlockedA" + arena, unlocked < 0 ? level : unlocked);
			PlayerPrefs.SetInt("pgiftLevelA" + arena, gift < 0 ? level : gift);
			UnityHost.LoadFirstScene("level_01");
			WaitForPuzzle();
		}

		/// A league level (" pGameType" 2) of arena 1, with the video-hint offer closed.
		protected void OpenLeague(int type, int leagueLevel = 3, int level = 8)
		{
			PlayerPrefs.SetInt("pLeagueTime", 20);
			PlayerPrefs.SetInt("pLeagueType", type);
			PlayerPrefs.SetInt("pLeagueLevel", leagueLevel);
			Open(1, level, gameType: 2);
			FirstTap();
		}

		/// A stuck walk reloads the scene for a new random walk: run, in real time, until a puzzle stands.
		protected void WaitForPuzzle()
		{
			UnityHost.Frame();
			var clock = System.Diagnostics.Stopwatch.StartNew();
			while (true)
			{
				GameObject g = GameObject.Find("GameManager");
				gm = g == null ? null : g.GetComponent<gameManager>();
				if (gm != null && gm.javabLockList.Count > 0 && !gm.loadImage.activeSelf && UnityHost.ActiveScene == "level_01") break;
				Assert.True(clock.ElapsedMilliseconds < 8000, "no puzzle");
				System.Threading.Thread.Sleep(5);
				UnityHost.Frame();
			}
			UnityHost.Frame();
		}

		/// The grid cells that hold answer k, in order.
		protected List<GameObject> AnswerCells(int k)
		{
			int start = gm.javabha.Take(k).Sum(w => w.Length);
			return gm.jACell.Skip(start).Take(gm.javabha[k].Length).Select(i => gm.javabLockList[i]).ToList();
		}

		protected static Vector3 Screen(GameObject g) { return Camera.main.WorldToScreenPoint(g.transform.position); }

		/// Presses at the first cell, moves over the others and lets go on the last.
		protected void Swipe(IEnumerable<GameObject> cells)
		{
			Vector3 p = Vector3.zero;
			foreach (GameObject c in cells)
			{
				p = Screen(c);
				Input.SetPointer(p.x, p.y, true);
				UnityHost.Frame();
			}
			Input.SetPointer(p.x, p.y, false);
			UnityHost.Frame();
		}

		/// A tap away from the grid; the first one opens the video-hint offer, which is closed again.
		protected void FirstTap()
		{
			Input.SetPointer(5, 5, true);
			UnityHost.Frame();
			Input.SetPointer(5, 5, false);
			UnityHost.Frame();
			if (gm.videoHelpPanel.activeSelf) { gm.videoHelpPanel.SetActive(false); gm.enableSwipe(); }
		}

		protected void Find(int k) { Swipe(AnswerCells(k)); }
	}
}
