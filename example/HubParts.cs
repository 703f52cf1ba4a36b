// Builders of the hub's daily challenge and achievements panels, and of the menu_01 scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	public static partial class Scenes
	{
		/// Six challenge steps; step n opens arena n (gameManager.getChalangeLevel uses the step as the arena).
		static void DailyChallenge(GameObject panel)
		{
			// n runs from 1 to 6 inclusive, and levNum and arenaType take the same n, so step 3
			// gets levNum 3 and arenaType 3.
			for (int n = 1; n <= 6; n++)
			{
				GameObject b = Ui("dailyLevel" + n, panel.transform, true, typeof(Image), typeof(UnityEngine.UI.Button), typeof(Animator), typeof(dailyChallangeLevel));
				// Each step starts with its Button disabled and its Image gray.
				b.GetComponent<UnityEngine.UI.Button>().enabled = false;
				b.GetComponent<Image>().color = Color.gray;
				dailyChallangeLevel d = b.GetComponent<dailyChallangeLevel>();
				d.levNum = n;
				d.arenaType = n;
				d.gameType = 1;
				d.dailyParent = panel;
				d.dailyChalActive = 1;
				d.LevButtunAnim = b.GetComponent<Animator>();
				d.levelText = Label("Text", b.transform);
				// Each button gets its own new list of six zeros, so no two steps share a list.
				d.levNumChalange = Enumerable.Repeat(0, 6).ToList();
			}
		}

		/// achiveType: the stat each entry compares, amount: its threshold, reward: the score it pays.
		static readonly (int type, int amount, int reward, string text)[] Achievements =
		{
			(1, 500, 50, "۵۰۰ امتیاز بگیر"), (2, 1000, 50, "۱۰۰۰ سکه جمع کن"), (3, 2, 100, "فصل دوم را باز کن"),
			(4, 50, 100, "۵۰ مرحله را رد کن"), (5, 1, 100, "یک چالش روزانه را تمام کن"), (6, 1, 150, "در لیگ رتبه بگیر"),
			(7, 1, 300, "اول لیگ شو"), (8, 1, 200, "دوم لیگ شو"), (9, 1, 150, "سوم لیگ شو"), (10, 1, 100, "یک دوست را دعوت کن"),
			(11, 1, 100, "یک خرید کن"), (12, 1, 50, "به کانال بپیوند"), (13, 5, 100, "پنج دستاورد بگیر"), (14, 10, 200, "سطح ۱۰ شو"),
			(15, 10, 50, "ده کمک رایگان بگیر"), (16, 5, 50, "پنج ویدیو ببین"), (17, 5, 50, "پنج بار نیمی از حروف را ببین"),
			(18, 5, 50, "پنج کلمه را ببین"), (19, 5, 50, "پنج بار حروف اضافه را حذف کن"),
		};

		/// <summary>
		/// Creates one row per Achievements entry, which gives 19 rows named achive1 to achive19.
		/// achiveIndex is i + 1, so it counts from 1 while the array counts from 0. All rows share
		/// one achivePop popup, the same notice label and the same backtory manager object.
		/// </summary>
		static void AchievementsPanel(GameObject panel, GameObject notice, GameObject backtoryManager)
		{
			GameObject pop = Popup("achivePop");
			for (int i = 0; i < Achievements.Length; i++)
			{
				var a = Achievements[i];
				GameObject row = Ui("achive" + (i + 1), panel.transform, true, typeof(achiveItem));
				achiveItem item = row.GetComponent<achiveItem>();
				item.achiveIndex = i + 1;
				item.achiveType = a.type;
				item.achiveAmount = a.amount;
				item.rewardAmount = a.reward;
				item.achiveDescription = a.text;
				item.rewardButton = Button("rewardButton", row.transform);
				// The reward button starts disabled and gray, with its fixed label as its child.
				item.rewardButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
				item.rewardButton.GetComponent<Image>().color = Color.gray;
				item.rewardButtonText = Label("rewardButtonText", item.rewardButton.transform, "دریافت");
				item.AchiveDescText = Label("AchiveDescText", row.transform);
				item.AchiveindedText = Label("AchiveindedText", row.transform);
				item.rewardText = Label("rewardText", row.transform);
				item.notificAchive = notice;
				item.pop = pop;
				// backtoryManager comes from esc.backtoryManager. LevelManager calls Online, which
				// sets that field, before it calls this method.
				item.backtoryManager1 = backtoryManager;
			}
		}

		/// The menu: eight buttons tagged "button" (buttomType 1-7 and one that only resets its pose), their panels and the name field.
		public static void Menu()
		{
			Camera();
			Transform canvas = Ui("Canvas", null).transform;
			// Every panel here is passed active true except exiter, which uses Panel's default and
			// starts inactive.
			GameObject help = Panel("helpPanel", canvas, true), shop = Panel("shopPanel", canvas, true), free = Panel("freeCoinPanel", canvas, true);
			GameObject settings = Panel("settingPanel", canvas, true), score = Panel("scoreCanvas", canvas, true), exiter = Panel("Exiter", canvas);
			GameObject input = Ui("inputField", canvas, true, typeof(InputField));
			Text name = Label("inputName", input.transform).GetComponent<Text>();
			GameObject popUp = Panel("popUp", canvas, true);
			// t runs from 0 through 7, which makes eight buttons with buttomType 0 to 7.
			for (int t = 0; t <= 7; t++)
			{
				// Menu buttons are world-space sprites with a CircleCollider2D at the scene root,
				// outside the canvas. Every button receives the same panel, input and name
				// references.
				GameObject b = Obj("menuButton" + t, null, true, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Menu_buttom));
				b.tag = "button";
				b.transform.localScale = new Vector3(0.42f, 0.42f, 0);
				Menu_buttom m = b.GetComponent<Menu_buttom>();
				m.buttomType = t;
				m.helpPanel = help; m.shopPanel = shop; m.freeCoinPanel = free; m.settingPanel = settings;
				m.scoreCanvas = score; m.inputField = input; m.inputName = name; m.Exiter = exiter; m.popUp = popUp;
			}
		}
	}
}
