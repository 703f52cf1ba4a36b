// The host's part of the game: a builder for each scene the scripts load, creating the objects with the
// project's components and the values Unity's inspector would hold (what the scene and prefab files keep).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// The same name is registered in Register and loaded first by Program.
		/// </summary>
		public const string First = "FirstScene";
		/// <summary>
		/// Index i names arena i + 1. LevelManager reads ArenaNames[i], and ArenaPanel reads
		/// ArenaNames[arena - 1].
		/// </summary>
		public static readonly string[] ArenaNames = { "فصل اول", "فصل دوم", "فصل سوم", "فصل چهارم", "فصل پنجم", "فصل ششم", "فصل هفتم" };

		/// The shipped word files: one per arena, and the bonus words.
		public static string WordsFolder = Path.Combine(AppContext.BaseDirectory, "Words");
		/// <summary>
		/// Each call rereads arena1.txt to arena7.txt and returns new TextAssets. Level,
		/// LevelManager and LevelCounts each call it separately. A missing file makes
		/// File.ReadAllText throw.
		/// </summary>
		public static List<TextAsset> ArenaWords() { return Enumerable.Range(1, 7).Select(i => Asset("arena" + i)).ToList(); }
		public static List<TextAsset> BonusWords() { return new List<TextAsset> { Asset("bonus1") }; }
		static TextAsset Asset(string name) { return new TextAsset(File.ReadAllText(Path.Combine(WordsFolder, name + ".txt"))) { name = name }; }
		/// Entries of a word file split on '\n', as escManager.creatChallangeJavab and gameManager count them.
		public static List<int> LevelCounts() { return ArenaWords().Select(t => t.text.Split('\n').Length).ToList(); }

		/// The seed that the game-server stand-in starts from, shipped beside the example.
		public static string ServerSeed = Path.Combine(AppContext.BaseDirectory, "server-seed.json");

		/// Points the scripts' server addresses (LorbeTo.URL, the Backtory address) at the game-server stand-in.
		public static void Connect(string host, int port)
		{
			LorbeTo.LorbeTo.URL = "http://" + host + ":" + port + "/game/";
			Backtory.Core.Public.BacktoryConfig.Address = "http://" + host + ":" + port + "/backtory";
		}

		public static void Register()
		{
			// Each name maps to its builder; a scene loaded under an unregistered name has no
			// builder here.
			UnityHost.RegisterScene(First, FirstScene);
			UnityHost.RegisterScene("LevelManager", LevelManager);
			UnityHost.RegisterScene("level_01", Level);
			UnityHost.RegisterScene("menu_01", Menu);
		}

		public static void FirstScene()
		{
			Camera();
			// FirstScene and StratData each sit on their own root object.
			Obj("FirstScene", null, true, typeof(FirstScene));
			Obj("StratData", null, true, typeof(StratData));
			// BackMusic keeps itself across scenes, so it stands in the scene that loads once.
			GameObject music = Obj("BackMusic", null, true, typeof(AudioSource), typeof(BackMusic));
			music.GetComponent<BackMusic>().backMusic = Clip("backMusic");
		}

		/// The hub: arena icons, level select panels and the hub's panels.
		public static void LevelManager()
		{
			// The order of steps matters. esc's panels and icons must be set before Online reads
			// them, and Online must run before AchievementsPanel reads esc.backtoryManager.
			Camera();
			Transform canvas = Ui("MainCanvas", null).transform;
			GameObject managers = Ui("managers", canvas);
			escManager esc = managers.AddComponent<escManager>();
			esc.MainCanvas = canvas.gameObject;
			esc.allWordsText = ArenaWords();
			// Each count is the number of '\n'-split entries, so a file "a\nb\n" counts 3 because
			// of the empty entry after the last newline.
			esc.levelCount = LevelCounts();
			esc.levelNumber = Enumerable.Repeat(0, 7).ToList();
			esc.bundleVersion = 20;
			// Arena 1's icon keeps Image's default white and its text is orange, while arenas 2 to
			// 7 are gray. Program.Show reports an icon as open only when its color equals white.
			for (int i = 0; i < 7; i++)
			{
				GameObject icon = Button("arenaIcon" + (i + 1), managers.transform);
				if (i > 0) icon.GetComponent<Image>().color = Color.gray;
				// Nothing here creates levelIcons or levelIconsText, so Add relies on escManager
				// initialising both lists.
				esc.levelIcons.Add(icon);
				GameObject text = Label("arenaText" + (i + 1), icon.transform, ArenaNames[i]);
				if (i > 0) text.GetComponent<Text>().color = Color.gray;
				else text.GetComponent<Text>().color = new Color(1f, 0.35f, 0f, 1f);
				esc.levelIconsText.Add(text);
			}
			esc.dailyChallangeIcon = Button("dailyChallangeIcon", managers.transform);
			esc.leagueIcon = Button("leagueIcon", managers.transform);
			esc.leaderboardIcon = Button("leaderboardIcon", managers.transform);
			esc.logOutButton = Button("logOutButton", managers.transform);
			esc.dailyChallangePanel = Panel("dailyChallangePanel", canvas);
			esc.leaguePanel = Panel("leaguePanel", canvas);
			esc.loginPanel = Panel("loginPanel", canvas);
			esc.registerPanel = Panel("registerPanel", canvas);
			esc.messagePanel = Panel("messagePanel", canvas);
			esc.messageText = Label("messageText", esc.messagePanel.transform);
			esc.ChmMssagePanel = Panel("ChmMssagePanel", canvas);
			esc.ChMessageText = Label("ChMessageText", esc.ChmMssagePanel.transform);
			// Both error labels start hidden with the same text.
			esc.errorText1 = Label("errorText1", managers.transform, "اتصال به اینترنت برقرار نیست", false);
			esc.errorText2 = Label("errorText2", managers.transform, "اتصال به اینترنت برقرار نیست", false);
			esc.ratePanel = Panel("ratePanel", canvas);
			esc.panelBlur1 = Panel("panelBlur1", canvas);
			esc.panelBlur2 = Panel("panelBlur2", canvas);
			esc.panelBlur3 = Panel("panelBlur3", canvas);
			// The tutorial text starts inactive, and Program.Show prints it only while panelBlur1
			// is active.
			esc.panelBlur1Text = Label("panelBlur1Text", canvas, "برای شروع یک فصل را انتخاب کنید", false);
			esc.panelBlurButton1 = Button("panelBlurButton1", canvas, false);
			esc.shakerPanel = Panel("shakerPanel", canvas);
			esc.messagerText = Label("messagerText", canvas);
			esc.menuPanel = Panel("menuPanel", canvas);
			// startCanvas is a root object, not a child of MainCanvas.
			esc.startCanvas = Ui("startCanvas", null);
			esc.sOtherPanel = Panel("sOtherPanel", canvas);
			esc.Exiter = Panel("Exiter", canvas);

			// The free coins' video button, open again each second, and the spinner shown while lists load.
			Button("videoCoinButton", managers.transform).AddComponent<videoButton>();
			Ui("loadingIcon", managers.transform, true, typeof(Image), typeof(loading)).GetComponent<loading>().speed = 90;

			// Online runs first, and its LorbeTo feeds LeagueClock.
			LeagueClock(canvas, Online(canvas, esc));
			FreeCoinsAndAds(canvas);
			DailyChallenge(esc.dailyChallangePanel);
			Obj("typoParent", canvas);
			GameObject notice = Label("achiveNotice", managers.transform);
			AchievementsPanel(Panel("achivePanel", canvas), notice, esc.backtoryManager);
			Obj("backToMenu", managers.transform, true, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(menu_load));

			// The seven arena panels share one scoreText and one coinText.
			GameObject scoreText = Label("scoreText", canvas), coinText = Label("coinText", canvas);
			// i + 1 passes arenas 1 to 7.
			for (int i = 0; i < 7; i++) ArenaPanel(i + 1, canvas, managers, esc.levelCount, scoreText, coinText);
		}

		/// One arena's level select panel (LevCreat) with its level-button template (LevelSet).
		static void ArenaPanel(int arena, Transform canvas, GameObject managers, List<int> levelCount, GameObject scoreText, GameObject coinText)
		{
			GameObject panel = Panel("levelPanel" + arena, canvas);
			LevCreat lc = panel.AddComponent<LevCreat>();
			// Both PanelType and arenaType take the arena number.
			lc.PanelType = lc.arenaType = arena;
			// Each panel receives its own copy of the counts.
			lc.levelCount = levelCount.ToList();
			lc.managers = managers;
			lc.scoreText = scoreText;
			lc.coinText = coinText;
			lc.minRow = 4;
			lc.minColumn = 7;
			lc.xOffset = 1;
			lc.yOffset = 1;
			// The cast holds because Ui gives every object a RectTransform.
			lc.parentPanel = (RectTransform)Ui("grid", panel.transform).transform;
			lc.reqPanel = Panel("reqPanel", panel.transform, true);
			lc.reqCoinText = Label("reqCoinText", lc.reqPanel.transform).GetComponent<Text>();
			lc.videoPanel = Panel("videoPanel", panel.transform);
			lc.vPanelMessage1 = Label("vPanelMessage1", lc.videoPanel.transform, "با دیدن یک ویدیو، امتیاز لازم ۵۰ کم می‌شود");
			// The second message starts hidden, while the first one and the play button are active
			// inside the inactive video panel.
			lc.vPanelMessage2 = Label("vPanelMessage2", lc.videoPanel.transform, "امتیاز لازم کم شد", false);
			lc.playAdButton = Button("playAdButton", lc.videoPanel.transform);
			lc.videoButton = Button("videoButton", lc.reqPanel.transform).GetComponent<UnityEngine.UI.Button>();
			// Arena 1 reads ArenaNames[0].
			lc.LevText = Label("LevText", panel.transform, ArenaNames[arena - 1]).GetComponent<Text>();

			// The level button template starts inactive at (-3, 3, 0) with scale 0.8. lc.levPref
			// and ls both point to this one object.
			GameObject template = Ui("levelButton", panel.transform, false, typeof(Image), typeof(UnityEngine.UI.Button), typeof(Animator), typeof(LevelSet));
			template.transform.position = new Vector3(-3, 3, 0);
			template.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			LevelSet ls = template.GetComponent<LevelSet>();
			ls.levelText = Label("Text", template.transform);
			ls.LevButtunAnim = template.GetComponent<Animator>();
			ls.managers = managers;
			ls.levcreatObject = panel;
			ls.arenaType = arena;
			lc.levPref = template;
		}
	}
}
