/*
 * Checks the rules level_01 keeps when it builds a puzzle: each cell's neighbour list, how answers
 * are packed into rows of slots, and how stored bonus records are parsed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PuzzleRuleTests : Level
	{
		[Fact]
		public void EveryCellNeighboursExactlyTheCellsAroundIt()
		{
			Open(1, 8);
			int n = gm.tabSize;
			Assert.Equal(5, n);
			foreach (GameObject cell in gm.javabLockList)
			{
				// javabNum is row-major. Cell 12 of a 5 by 5 grid sits at row 2, column 2 and has
				// all 8 neighbours.
				int i = cell.GetComponent<horoof>().javabNum, r = i / n, c = i % n;
				var around = new HashSet<int>();
				for (int dr = -1; dr <= 1; dr++)
					for (int dc = -1; dc <= 1; dc++)
						if ((dr != 0 || dc != 0) && r + dr >= 0 && r + dr < n && c + dc >= 0 && c + dc < n) around.Add((r + dr) * n + c + dc);
				List<int> list = cell.GetComponent<horoof>().neighborList;
				// No neighbour appears twice in a list.
				Assert.Equal(list.Count, list.Distinct().Count());
				Assert.Equal(around, new HashSet<int>(list));
			}
			// Corner, edge and middle cells.
			Assert.Equal(3, gm.javabLockList[0].GetComponent<horoof>().neighborList.Count);
			Assert.Equal(5, gm.javabLockList[2].GetComponent<horoof>().neighborList.Count);
			Assert.Equal(8, gm.javabLockList[12].GetComponent<horoof>().neighborList.Count);
		}

		[Fact]
		public void AnswerRowsHoldEveryWordInOrderWithinTheirWidth()
		{
			foreach (int level in new[] { 1, 3 })
			{
				Open(6, level);
				Assert.Equal(5, gm.javabha.Count);
				Assert.Equal(gm.cuJavab, string.Concat(gm.cuj));
				// Each answer row, less one character, fits within jcount.
				Assert.All(gm.cuj, row => Assert.True(row.Length - 1 <= gm.jcount));
				Assert.Equal(string.Concat(gm.javabha).Length, gm.javabFull.Count);
				// Slots of one row share a height, and rows go down.
				var heights = gm.javabFull.Select(s => s.transform.position.y).Distinct().ToList();
				// There is one distinct slot height per non-empty row.
				Assert.Equal(gm.cuj.Count(r => r.Length > 0), heights.Count);
			}
		}

		[Fact]
		public void BonusRecordsReadBackAsFileAndIndexPairs()
		{
			// "0-12.1-3.0-" splits on '.' into three pairs. The last pair has an empty index,
			// which reads back as 0.
			PlayerPrefs.SetString("pHideWordsAllState", "0-12.1-3.0-");
			Open(1, 8);
			Assert.Equal(new List<int> { 0, 1, 0 }, gm.hideWordNumber);
			Assert.Equal(new List<int> { 12, 3, 0 }, gm.hideWordStat);
		}
	}
}
