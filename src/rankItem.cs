using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a leaderboard list; LorbeTo.getTopPlayers fills it.
/// </summary>
public class rankItem : MonoBehaviour {

	public int score;
	public int rank;
	public Text goRankText;
	public Text goUserText;
	public Text goScoreText;
}
