// The start: loads the first scene under the engine stand-in, runs frames and prints what a player sees.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "playerdata");
			JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
			using GameServer.Server server = GameServer.Server.Start(Scenes.ServerSeed, (int)settings["serverPort"]);
			UnityHost.Reset(data);
			Scenes.Register();
			Scenes.Connect((string)settings["serverHost"], server.Port);
			UnityHost.LoadFirstScene(Scenes.First);
			UnityHost.Frames(10);
			UnityHost.Settle();
			Show();
			foreach (string e in UnityHost.Errors) Console.Error.WriteLine("error: " + e);
			return UnityHost.Errors.Count == 0 ? 0 : 1;
		}

		/// What a player would see: the scene and, in the hub, each arena's icon and text.
		public static void Show()
		{
			Console.WriteLine("scene: " + UnityHost.ActiveScene);
			GameObject managers = GameObject.Find("managers");
			if (managers == null) return;
			escManager esc = managers.GetComponent<escManager>();
			for (int i = 0; i < esc.levelIcons.Count; i++)
			{
				bool open = esc.levelIcons[i].GetComponent<Image>().color == Color.white;
				Console.WriteLine("  " + esc.levelIconsText[i].GetComponent<Text>().text + ": " + (open ? "open" : "locked")
					+ ", level " + PlayerPrefs.GetInt("plastLevelOnlockedA" + (i + 1)));
			}
			Console.WriteLine("  score " + PlayerPrefs.GetInt("pscore") + ", coins " + PlayerPrefs.GetInt("pcurrentCoin"));
			if (esc.panelBlur1.activeSelf) Console.WriteLine("  tutorial: " + esc.panelBlur1Text.GetComponent<Text>().text);
		}
	}
}
