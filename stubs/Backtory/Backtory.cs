// Stand-in for the Backtory SDK (Backtory.Core, .Public, .DataModel): cloud code calls and object look-ups
// sent as JSON over HTTP to the game-server stand-in at BacktoryConfig.Address, a setting the host gives.
// Answers come back on the frame loop, as the SDK's callbacks do.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Backtory.Core { }
namespace Backtory.Core.DataModel { }

namespace Backtory.Core.Public
{
	public static class BacktoryConfig
	{
		/// The backend's address, for example http://127.0.0.1:5080/backtory; set by the host.
		public static string Address = "";
	}

	public interface IBacktoryResponse<T>
	{
		bool Successful { get; }
		T Body { get; }
	}

	class BacktoryResponse<T> : IBacktoryResponse<T>
	{
		public bool Successful { get; set; }
		public T Body { get; set; }
	}

	static class BacktoryHttp
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		internal static void Send<T>(HttpRequestMessage request, Func<string, T> read, Action<IBacktoryResponse<T>> callback)
		{
			UnityHost.BeginBackground();
			Task.Run(async () =>
			{
				BacktoryResponse<T> r = new BacktoryResponse<T>();
				try
				{
					HttpResponseMessage m = await client.SendAsync(request);
					string body = await m.Content.ReadAsStringAsync();
					if (m.IsSuccessStatusCode) { r.Body = read(body); r.Successful = true; }
				}
				catch (Exception e) { Debug.Log("Backtory: " + e.Message); }
				UnityHost.Post(() => callback(r));
			});
		}
	}

	public static class BacktoryCloudcode
	{
		public static void RunInBackground<T>(string functionName, object request, Action<IBacktoryResponse<T>> callback)
		{
			HttpRequestMessage m = new HttpRequestMessage(HttpMethod.Post, BacktoryConfig.Address + "/cloudcode/" + functionName)
			{
				Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
			};
			BacktoryHttp.Send(m, JsonConvert.DeserializeObject<T>, callback);
		}
	}

	public class BacktoryObject
	{
		readonly JObject fields;
		public BacktoryObject(JObject fields) { this.fields = fields; }
		public T Get<T>(string key) { JToken t = fields[key]; return t == null ? default(T) : t.ToObject<T>(); }
	}

	public class BacktoryQuery
	{
		readonly string table;
		public BacktoryQuery(string table) { this.table = table; }
		public void GetInBackground(string objectId, Action<IBacktoryResponse<BacktoryObject>> callback)
		{
			HttpRequestMessage m = new HttpRequestMessage(HttpMethod.Get, BacktoryConfig.Address + "/object/" + table + "/" + Uri.EscapeDataString(objectId));
			BacktoryHttp.Send(m, body => new BacktoryObject(JObject.Parse(body)), callback);
		}
	}
}
