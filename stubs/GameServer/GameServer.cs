// Stand-in for the game's servers: one small HTTP server on 127.0.0.1 that keeps everything in memory,
// seeded from a JSON file its caller names. Under /game/ it answers LorbeTo's pages (userRegister.php ...
// getLeagueInfo.php) in the JSON shapes LorbeTo reads; under /backtory/ it answers the Backtory SDK
// stand-in's cloud code (getAdText, setAdText, setUserCount, addExtraWord) and object look-ups.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		public class User { public string password, name, email, phoneNumber; }
		public class Gift { public int index, coin, rhelp, fhelp, count; public string message = ""; }

		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		public int Port { get; private set; }
		public string GameUrl { get { return "http://127.0.0.1:" + Port + "/game/"; } }
		public string BacktoryUrl { get { return "http://127.0.0.1:" + Port + "/backtory"; } }

		// What the server holds; a host or test may read it.
		public Dictionary<string, User> Users = new Dictionary<string, User>();
		public Dictionary<string, Dictionary<string, int>> Leaderboards = new Dictionary<string, Dictionary<string, int>>();
		public Dictionary<string, JObject> PlayerData = new Dictionary<string, JObject>();
		public Dictionary<string, Gift> Gifts = new Dictionary<string, Gift>();
		public Dictionary<string, JObject> Objects = new Dictionary<string, JObject>();
		public JObject Message = new JObject();
		public List<JObject> Ads = new List<JObject>();
		public Dictionary<int, int> AdClicks = new Dictionary<int, int>();
		public Dictionary<string, int> Counters = new Dictionary<string, int>();
		public List<string> ExtraWords = new List<string>();

		/// Starts on 127.0.0.1 at the port given, or at a free one for 0, seeded from the file.
		public static Server Start(string seedPath, int port = 0)
		{
			Server s = new Server();
			s.Seed(seedPath);
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			s.Port = port;
			s.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			s.listener.Start();
			Task.Run(s.Serve);
			return s;
		}

		/// Forgets all it was sent and reads the seed again.
		public void Seed(string seedPath)
		{
			JObject seed = JObject.Parse(File.ReadAllText(seedPath));
			lock (gate)
			{
				Users.Clear(); Leaderboards.Clear(); PlayerData.Clear(); AdClicks.Clear(); Counters.Clear(); ExtraWords.Clear();
				Gifts = seed["gifts"].ToObject<Dictionary<string, Gift>>();
				Objects = ((JObject)seed["leagues"]).Properties().ToDictionary(p => p.Name, p => (JObject)p.Value);
				Message = (JObject)seed["message"];
				Ads = seed["ads"].Select(a => (JObject)a).ToList();
			}
		}

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Handle(c));
			}
		}

		void Handle(HttpListenerContext c)
		{
			string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
			string path = c.Request.Url.AbsolutePath;
			JToken answer;
			int status = 200;
			try
			{
				lock (gate)
				{
					if (path.StartsWith("/game/")) answer = Game(path.Substring(6), HttpUtility.ParseQueryString(body));
					else if (path.StartsWith("/backtory/cloudcode/")) answer = Cloud(path.Substring(20), body.Length == 0 ? new JObject() : JObject.Parse(body));
					else if (path.StartsWith("/backtory/object/")) answer = Lookup(path.Substring(17).Split('/'));
					else answer = null;
				}
				if (answer == null) { status = 404; answer = new JObject { ["error"] = "not found" }; }
			}
			catch (Exception e) { status = 500; answer = new JObject { ["error"] = e.Message }; }
			byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
			c.Response.StatusCode = status;
			c.Response.ContentType = "application/json; charset=utf-8";
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}

		static JObject Report(string error) { return new JObject { ["success"] = error == "", ["error"] = error }; }

		JToken Game(string page, NameValueCollection f)
		{
			switch (page)
			{
				case "userRegister.php":
				{
					string userName = f["userName"] ?? "";
					if (userName == "" || (f["password"] ?? "") == "") return Report("نام کاربری و رمز لازم است");
					if (Users.ContainsKey(userName)) return Report("این نام کاربری قبلا ثبت شده");
					Users[userName] = new User { password = f["password"], name = f["name"], email = f["email"], phoneNumber = f["phoneNumber"] };
					return Report("");
				}
				case "userLogin.php":
				{
					string id = f["email"] ?? "";
					KeyValuePair<string, User> u = Users.FirstOrDefault(p => p.Key == id || p.Value.email == id && id != "");
					if (u.Value == null || u.Value.password != f["password"])
						return new JObject { ["success"] = false, ["message"] = "نام کاربری یا رمز اشتباه است" };
					return new JObject
					{
						["name"] = u.Value.name, ["userName"] = u.Key, ["email"] = u.Value.email, ["phoneNumber"] = u.Value.phoneNumber,
						["isGuest"] = false, ["message"] = "", ["success"] = true, ["isLogin"] = false
					};
				}
				case "getGift.php":
				{
					if (!Gifts.TryGetValue(f["giftCode"] ?? "", out Gift g)) return new JObject { ["giftIndex"] = 0, ["giftCount"] = 0, ["message"] = "", ["success"] = true, ["error"] = "" };
					JObject r = new JObject
					{
						["message"] = g.message, ["coin"] = g.coin, ["rhelp"] = g.rhelp, ["fhelp"] = g.fhelp,
						["giftIndex"] = g.index, ["giftCount"] = g.count, ["success"] = true, ["error"] = ""
					};
					if (g.count > 0) g.count--;
					return r;
				}
				case "sendLeaderboard.php":
				{
					if (!Users.ContainsKey(f["userId"] ?? "")) return Report("کاربر یافت نشد");
					if (!int.TryParse(f["score"], out int score)) return Report("امتیاز نادرست است");
					Board(f["leadTable"])[f["userId"]] = score;
					return Report("");
				}
				case "getTopPlayers.php":
				{
					int.TryParse(f["leaderLimit"], out int limit);
					return new JArray(Ranked(f["leaderTable"]).Take(limit).Select(p => Row(p.Key, p.Value, null)));
				}
				case "getRankPlayer.php":
				{
					var ranked = Ranked(f["leaderTable"]);
					int i = ranked.FindIndex(p => p.Key == f["userId"]);
					return i < 0 ? new JArray() : new JArray(Row(ranked[i].Key, ranked[i].Value, i + 1));
				}
				case "savePlayerData.php":
				{
					if (!Users.ContainsKey(f["userId"] ?? "")) return Report("کاربر یافت نشد");
					JObject d = new JObject();
					foreach (string k in new[] { "mainData", "levelData", "coinData", "otherData", "giftIndexList", "achivFullList" }) d[k] = f[k] ?? "";
					PlayerData[f["userId"]] = d;
					return Report("");
				}
				case "loadPlayerData.php":
				{
					if (!PlayerData.TryGetValue(f["userId"] ?? "", out JObject d)) return new JObject { ["success"] = true, ["message"] = "اطلاعاتی ذخیره نشده" };
					JObject r = (JObject)d.DeepClone();
					r["message"] = "";
					r["success"] = true;
					return r;
				}
				case "getMessage.php":
				{
					JObject r = (JObject)Message.DeepClone();
					r["success"] = true;
					r["error"] = "";
					return r;
				}
				case "getLeagueInfo.php":
				{
					if (!Objects.TryGetValue(f["leagueId"] ?? "", out JObject league)) return Report("لیگ یافت نشد");
					JObject r = (JObject)league.DeepClone();
					r["success"] = true;
					r["error"] = "";
					return r;
				}
			}
			return null;
		}

		Dictionary<string, int> Board(string table)
		{
			if (!Leaderboards.TryGetValue(table ?? "", out Dictionary<string, int> b)) Leaderboards[table ?? ""] = b = new Dictionary<string, int>();
			return b;
		}
		List<KeyValuePair<string, int>> Ranked(string table) { return Board(table).OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal).ToList(); }
		static JObject Row(string user, int value, int? rank)
		{
			JObject r = new JObject { ["userId"] = user, ["leaderValue"] = value.ToString() };
			if (rank != null) r["rank"] = rank.ToString();
			return r;
		}

		JToken Cloud(string function, JObject request)
		{
			switch (function)
			{
				case "getAdText":
				case "setAdText":
				{
					if (Ads.Count == 0) return null;
					int index = (int?)request["Index"] ?? 0;
					if (function == "setAdText") AdClicks[index] = AdClicks.TryGetValue(index, out int n) ? n + 1 : 1;
					JObject ad = Ads[((index % Ads.Count) + Ads.Count) % Ads.Count];
					return new JObject { ["message"] = ad["message"], ["adLink"] = ad["adLink"], ["adIndex"] = index, ["adStatus"] = 1 };
				}
				case "setUserCount":
				{
					string name = (string)request["Counter"] ?? "";
					Counters[name] = Counters.TryGetValue(name, out int n) ? n + 1 : 1;
					return new JObject { ["message"] = name + " = " + Counters[name] };
				}
				case "addExtraWord":
				{
					string word = (string)request["Word"] ?? "";
					if (word == "") return null;
					ExtraWords.Add(word);
					return new JObject { ["message"] = "stored: " + word };
				}
			}
			return null;
		}

		JToken Lookup(string[] parts)
		{
			if (parts.Length != 2 || parts[0] != "tb_league_onehelp") return null;
			return Objects.TryGetValue(Uri.UnescapeDataString(parts[1]), out JObject o) ? o : null;
		}

		public void Dispose() { listener.Stop(); listener.Close(); }

		/// Alone: GameServer [port] [seed file]; it serves until stopped.
		public static void Main(string[] args)
		{
			if (args.Length != 2) { Console.Error.WriteLine("usage: GameServer PORT SEED.json"); return; }
			int port = int.Parse(args[0]);
			string seed = args[1];
			using (Server s = Start(seed, port))
			{
				Console.WriteLine("game server stand-in on " + s.GameUrl + " and " + s.BacktoryUrl);
				Task.Delay(-1).Wait();
			}
		}
	}
}
