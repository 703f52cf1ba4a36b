// The builder of level_01: the puzzle scene, with gameManager and everything it reaches.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		/// horoof.horoofAll: the 32 letters of the Persian alphabet, then آ and ئ.
		public static readonly List<string> Letters = "ا ب پ ت ث ج چ ح خ د ذ ر ز ژ س ش ص ض ط ظ ع غ ف ق ک گ ل م ن و ه ی آ ئ".Split(' ').ToList();

		/// A flying hint or reward (instMover) of the given type: 0 to sTarget, 1 to cTarget, 2 marks its target red, 3 shows it.
		static GameObject Mover(string name, int type)
		{
			// The mover is built inside the factory passed to UnityHost.Asset, and the method
			// returns whatever Asset returns. minDist 0.05 is the same for every type.
			return UnityHost.Asset(() =>
			{
				GameObject g = Obj(name, null, true, typeof(SpriteRenderer), typeof(instMover));
				g.GetComponent<instMover>().type = type;
				g.GetComponent<instMover>().minDist = 0.05f;
				return g;
			});
		}

		static GameObject Popup(string name)
		{
			// An Image with a child Text reading "+". The same builder makes the achievement,
			// league, timer, typo, gift and win popups.
			return UnityHost.Asset(() => { GameObject g = Ui(name, null, true, typeof(Image)); Label("Text", g.transform, "+"); return g; });
		}

		/// <summary>
		/// Builds level_01. gm.gmanager points back at gameManager's own object, and the same gmObj
		/// goes to bookResize, drawLine, changeLevel, backChanger, every help panel and both gift
		/// counters.
		/// </summary>
		public static void Level()
		{
			Camera();
			GameObject gmObj = Obj("GameManager");
			gameManager gm = gmObj.AddComponent<gameManager>();
			gm.gmanager = gmObj;
			gm.pivotPos = new List<Vector3> { new Vector3(1.85f, 0f, 0), new Vector3(0, 4.2f, 0), new Vector3(2.16f, 3.6f, 0) };
			gm.allWordsText = ArenaWords();
			gm.hideWordsText = BonusWords();
			// Both lists hold seven zeros, one per arena, matching the seven files that ArenaWords
			// loads.
			gm.allLevelCount = Enumerable.Repeat(0, 7).ToList();
			gm.levNumChalange = Enumerable.Repeat(0, 7).ToList();
			// Each threshold list rises and ends with int.MaxValue, a final entry that no int
			// exceeds. The lists hold 10, 7, 10 and 8 entries.
			gm.scoreAchive = new List<int> { 100, 500, 1000, 2500, 5000, 10000, 25000, 50000, 100000, int.MaxValue };
			gm.seasonAchive = new List<int> { 1, 2, 3, 4, 5, 6, int.MaxValue };
			gm.levelAchive = new List<int> { 10, 25, 50, 100, 200, 400, 700, 1000, 1400, int.MaxValue };
			gm.chalengWinAchive = new List<int> { 1, 5, 10, 20, 50, 100, 365, int.MaxValue };

			// The letter tile prefab is scaled to 0.1 and given typeHarf 1. Letters.ToList gives
			// each tile its own copy, so changing a tile's horoofAll leaves Scenes.Letters
			// untouched.
			gm.harfPrefab = UnityHost.Asset(() =>
			{
				GameObject tile = Obj("harf", null, true, typeof(SpriteRenderer), typeof(AudioSource), typeof(horoof));
				tile.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				horoof h = tile.GetComponent<horoof>();
				h.typeHarf = 1;
				h.horoofAll = Letters.ToList();
				h.firstBack = Sprite("harfBack");
				h.pressBack = Sprite("harfPressed");
				h.truSound = Clip("true"); h.mistSound = Clip("mistake"); h.impact = Clip("impact"); h.winSound = Clip("win");
				// The letter's TextMesh is a child of the tile, so it follows the tile's
				// transform.
				h.harfTexMesh = Obj("harfText", tile.transform, true, typeof(TextMesh));
				return tile;
			});
			gm.javabPrefab = UnityHost.Asset(() => Obj("javab", null, true, typeof(SpriteRenderer)));
			// dorost uses mover type 3 and qalat uses type 2, as Mover's comment lists them.
			gm.dorostPrefab = Mover("dorost", 3);
			gm.qalatPrefab = Mover("qalat", 2);
			gm.particlesObj = UnityHost.Asset(() => Obj("particles"));
			gm.pVideoHelpButton = UnityHost.Asset(() => Obj("videoHelp", null, true, typeof(SpriteRenderer), typeof(videoIcon), typeof(videoHelpActive)));
			gm.typoPrefab = Popup("typo");
			gm.typoPrefabChalleng = Popup("typoChalleng");
			// Makes six blank sprites, typo1 to typo6.
			gm.typoSprit = Enumerable.Range(1, 6).Select(i => Sprite("typo" + i)).ToList();

			// The two targets mirror each other at x -1.8 and x 1.8, both at y 4.6.
			Obj("sTarget").transform.position = new Vector3(-1.8f, 4.6f, 0);
			Obj("cTarget").transform.position = new Vector3(1.8f, 4.6f, 0);
			Transform canvas = Ui("Canvas", null).transform;
			GameObject typoParent = Ui("typoParent", canvas);
			// typoParent is created under the canvas and then moved to world y 1.
			typoParent.transform.position = new Vector3(0, 1, 0);

			// These two label objects are shared: gm, bookResize and coinStarInst all receive the
			// same score and coin labels. textAnimat gets type 1 on score and type 0 on coin.
			GameObject score = Label("scoreText", canvas), coin = Label("coinText", canvas);
			score.AddComponent<textAnimat>().type = 1;
			coin.AddComponent<textAnimat>().type = 0;
			gm.scoreText = score;
			gm.coinText = coin;
			gm.levelText = Label("levelText", canvas);
			gm.refreshText = Label("refreshText", canvas);
			gm.freeHelpText = Label("freeHelpText", canvas);
			gm.javabView = Label("javabView", canvas);
			gm.jBack = Ui("jBack", canvas, false, typeof(Image));
			gm.errorView = Label("errorView", canvas);
			gm.PTureJavab = Label("PTureJavab", canvas);
			gm.loadImage = Ui("loadImage", canvas, true, typeof(Image));
			gm.messagerText = Label("messagerText", canvas);
			gm.soundOn = Button("soundOn", canvas);
			gm.soundOff = Button("soundOff", canvas);

			// The local function writes its two child images through out parameters straight into
			// gm's fields. For example, "qalatButton" yields qalatButtonImage1 and
			// qalatButtonImage2 under that button.
			GameObject helpButton(string name, out GameObject image1, out GameObject image2)
			{
				GameObject b = Button(name, canvas);
				image1 = Ui(name + "Image1", b.transform, true, typeof(Image));
				image2 = Ui(name + "Image2", b.transform, true, typeof(Image));
				return b;
			}
			gm.oneDorostButton = helpButton("oneDorostButton", out gm.oneDorostButtonImage1, out gm.oneDorostButtonImage2);
			gm.sumDorostButton = helpButton("sumDorostButton", out gm.sumDorostButtonImage1, out gm.sumDorostButtonImage2);
			gm.qalatButton = helpButton("qalatButton", out gm.qalatButtonImage1, out gm.qalatButtonImage2);
			gm.freeHelpButton = Button("freeHelpButton", canvas);
			gm.refreshButton = Button("refreshButton", canvas);
			gm.changLevelButton = Button("changLevelButton", canvas);
			// The four sources sit in a row at y -4.5, with x at -2, -1, 0 and 1.
			gm.qalatSource = Obj("qalatSource"); gm.qalatSource.transform.position = new Vector3(-2, -4.5f, 0);
			gm.oneDorostSource = Obj("oneDorostSource"); gm.oneDorostSource.transform.position = new Vector3(-1, -4.5f, 0);
			gm.SumDorostSource = Obj("SumDorostSource"); gm.SumDorostSource.transform.position = new Vector3(0, -4.5f, 0);
			gm.helpSource = Obj("helpSource"); gm.helpSource.transform.position = new Vector3(1, -4.5f, 0);

			// The bonus-word book, its trail and rewards.
			GameObject book = Obj("bookIcon", null, true, typeof(Image), typeof(AudioSource), typeof(bookResize));
			book.transform.position = new Vector3(-2.2f, 2.2f, 0);
			bookResize br = book.GetComponent<bookResize>();
			br.gManager = gmObj;
			br.bookSlider = Ui("bookSlider", canvas, true, typeof(Slider));
			br.hideCounterText = Label("hideCounterText", canvas);
			br.coinText = coin;
			br.scoreText = score;
			br.coinTextRew = Label("coinTextRew", canvas);
			br.scoreTextRew = Label("scoreTextRew", canvas);
			br.fHelpTextRew = Label("fHelpTextRew", canvas);
			br.rHelpTextRew = Label("rHelpTextRew", canvas);
			br.starPref = Mover("star", 0);
			br.coinPref = Mover("coin", 1);
			// Coin and score rewards both start from the book's own transform.
			br.coinSourc = book.transform;
			br.scoreSourc = book.transform;
			br.coinCounterMusic = Clip("coinCounter");
			br.winPopPrefab = Popup("winPopCoin");
			br.winPopPrefabScore = Popup("winPopScore");
			br.coinParentPop = Ui("coinParentPop", canvas);
			br.scoreParentPop = Ui("scoreParentPop", canvas);
			gm.bookIcon = book;
			GameObject trails = Obj("trailInstancer", null, true, typeof(AudioSource), typeof(hideTrailInst));
			trails.transform.position = new Vector3(0, -1.5f, 0);
			trails.GetComponent<hideTrailInst>().truSound = Clip("true");
			// The trail template's minDist matches the movers' 0.05.
			trails.GetComponent<hideTrailInst>().trailPrefab = UnityHost.Asset(() =>
			{
				GameObject t = Obj("trail", null, true, typeof(trailMover));
				t.GetComponent<trailMover>().minDist = 0.05f;
				return t;
			});
			gm.trailInstancer = trails;

			GameObject line = Obj("drawLine", null, true, typeof(LineRenderer), typeof(drawLine));
			line.GetComponent<drawLine>().gManager = gmObj;
			// The chained assignment sets both the start and end width to 0.1.
			line.GetComponent<drawLine>().startWidth = line.GetComponent<drawLine>().endWidth = 0.1f;
			line.GetComponent<drawLine>().threshold = 0.01f;

			// Tutorials.
			gm.helpPanel = HelpPanel("helpPanel", canvas, gmObj);
			// Both tutorial panels are built the same way, each with its own twelve pages.
			gm.dailyHelpPanel = HelpPanel("dailyHelpPanel", canvas, gmObj);

			// The video hint.
			gm.videoHelpPanel = Panel("videoHelpPanel", canvas);
			gm.videoPlayButton = Button("videoPlayButton", gm.videoHelpPanel.transform);
			// The play button starts disabled and gray inside the inactive video panel.
			gm.videoPlayButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
			gm.videoPlayButton.GetComponent<Image>().color = Color.gray;
			gm.videoHelpMessage = Label("videoHelpMessage", gm.videoHelpPanel.transform, "با دیدن یک ویدیو، یک حرف را ببینید");

			// Win, pause, shop and messages.
			gm.pausePanel = Panel("pausePanel", canvas);
			GameObject stars = Obj("coinStarInst", gm.pausePanel.transform, true, typeof(coinStarInst));
			stars.GetComponent<coinStarInst>().starPref = Mover("winStar", 0);
			// coinStarInst lives under pausePanel, so it is inactive until that panel shows; start
			// is set to 1.
			stars.GetComponent<coinStarInst>().start = 1;
			stars.GetComponent<coinStarInst>().coinText = coin;
			stars.GetComponent<coinStarInst>().scoreText = score;
			// Both gift counters, typer 0 and typer 1, use the same coinStarInst object as their
			// instSource.
			gm.giftText01 = Counter("giftText01", gm.pausePanel.transform, 0, gmObj, stars);
			gm.giftText02 = Counter("giftText02", gm.pausePanel.transform, 1, gmObj, stars);
			gm.bNextLevel = Button("bNextLevel", gm.pausePanel.transform);
			gm.winMessagePanel = Panel("winMessagePanel", canvas);
			gm.winMessageText = Label("winMessageText", gm.winMessagePanel.transform);
			gm.shopPanel = Panel("shopPanel", canvas);
			gm.bSendExWord = Button("bSendExWord", canvas);

			// The league's timer.
			gm.timerPanel = Panel("timerPanel", canvas, true);
			gm.timerText = Label("timerText", gm.timerPanel.transform);
			// timerPanel is passed active true, unlike the other panels, while its slider starts
			// hidden.
			gm.timeSlider = Ui("timeSlider", gm.timerPanel.transform, false, typeof(Slider));
			gm.timePausePanel = Panel("timePausePanel", canvas);
			gm.TimeScoreText = Label("TimeScoreText", gm.timePausePanel.transform);
			gm.resetTimeIcon = Button("resetTimeIcon", gm.timePausePanel.transform);
			gm.rewPop = Ui("rewPop", canvas, false, typeof(Image));
			Label("Text", gm.rewPop.transform);
			// gm and bookResize receive the same rewPop object.
			br.rewPop = gm.rewPop;

			// The league's video panel: a completed video gives a new random league level.
			changeLevel cl = Obj("changeLevel").AddComponent<changeLevel>();
			cl.gManager = gmObj;
			// The league video button sits inside timePausePanel and starts hidden. Its play
			// button starts disabled and gray, like the video hint's.
			cl.VideoHelpButton = Button("leagueVideoButton", gm.timePausePanel.transform, false);
			cl.videoPanel = Panel("leagueVideoPanel", canvas);
			cl.playButton = Button("leagueVideoPlay", cl.videoPanel.transform);
			cl.playButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
			cl.playButton.GetComponent<Image>().color = Color.gray;

			GameObject back = Obj("background", null, true, typeof(SpriteRenderer), typeof(backChanger));
			back.GetComponent<backChanger>().gManager = gmObj;
			// backChanger gets seven sprites, back1 to back7, one per arena.
			back.GetComponent<backChanger>().backSprit = Enumerable.Range(1, 7).Select(i => Sprite("back" + i)).ToList();
			gm.backgroundSprit = back;

			// The finger's trail: a drawLineTest that spawns a line (drawLineTest type 2) per press.
			GameObject finger = Obj("fingerLine", null, true, typeof(drawLineTest));
			// The finger object uses type 1, and the template it spawns uses type 2.
			finger.GetComponent<drawLineTest>().type = 1;
			finger.GetComponent<drawLineTest>().linePrefab = UnityHost.Asset(() =>
			{
				GameObject l = Obj("line", null, true, typeof(LineRenderer), typeof(drawLineTest));
				l.GetComponent<drawLineTest>().type = 2;
				return l;
			});
		}

		/// <summary>
		/// Builds twelve pages, named name + "Page0" to name + "Page11". Each page is an inactive
		/// panel under the help panel. Nothing here assigns hm.helpPage, so Add relies on
		/// helpManage creating that list itself.
		/// </summary>
		static GameObject HelpPanel(string name, Transform canvas, GameObject gmObj)
		{
			GameObject panel = Panel(name, canvas);
			helpManage hm = panel.AddComponent<helpManage>();
			hm.gManager = gmObj;
			for (int i = 0; i < 12; i++) hm.helpPage.Add(Panel(name + "Page" + i, panel.transform));
			return panel;
		}

		static GameObject Counter(string name, Transform parent, int typer, GameObject gmObj, GameObject stars)
		{
			GameObject g = Label(name, parent);
			// Only the typer 1 counter gets an AudioSource. The win popup is named winPop0 or
			// winPop1, and parenPop is the label itself.
			if (typer == 1) g.AddComponent<AudioSource>();
			GiftProcses gp = g.AddComponent<GiftProcses>();
			gp.typer = typer;
			gp.gameManager = gmObj;
			gp.instSource = stars;
			gp.coinCounterMusic = Clip("coinCounter");
			gp.winPrefab = Popup("winPop" + typer);
			gp.parenPop = g;
			return g;
		}
	}
}
