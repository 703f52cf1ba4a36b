using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
	/// The hub as the player reaches it from the first scene.
	public abstract class Hub : Level
	{
		protected escManager esc { get { return UnityHost.Named("managers").GetComponent<escManager>(); } }
		protected static LevCreat Arena(int n) { return UnityHost.Named("levelPanel" + n).GetComponent<LevCreat>(); }

		/// What an arena icon's button does: the hub's panel gives way to the arena's level select.
		protected LevCreat OpenArena(int n)
		{
			UnityHost.Named("managers").SetActive(false);
			LevCreat lc = Arena(n);
			lc.gameObject.SetActive(true);
			UnityHost.Frames(2);
			return lc;
		}

		protected static int[] Enabled(LevCreat lc)
		{
			return lc.levels.Where(b => b.GetComponent<Button>().enabled).Select(b => b.GetComponent<LevelSet>().levNum).ToArray();
		}

		protected static bool White(GameObject g) { return g.GetComponent<Image>().color == Color.white; }
	}
}
