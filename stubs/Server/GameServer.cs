// Stand-in for the game's web server (rc.game-server.example/RogueCaptainServer/...) and for the two
// outside services HttpUtil calls: the flag images (api.hostip.info/images/flags/) and the IP
// location (api.map.baidu.com/location/ip). It listens on 127.0.0.1; the game's requests reach it
// through the http_proxy setting with their own host names, so it routes by host and path.
// Everything it answers is computed from what it was sent or keeps in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ServerStandIn
{
	public static class GameServer
	{
		/// <summary>A player as stored by imei, in the shape of the game's User (platform and banned besides).</summary>
		class Player
		{
			public int user_id;
			public string name, imei, ip, country, message, platform, info = string.Empty;
			public int score;
			public long time, create_time;
			public bool banned;
		}

		const string Game = "rc.game-server.example", Flags = "api.hostip.info", Location = "api.map.baidu.com";
		/// <summary>The version settings Info gives.</summary>
		public static string version = "1.0", min_version = "1.0", ban_version = string.Empty;
		/// <summary>The location service's table of addresses by client IP.</summary>
		static readonly Dictionary<string, string> places = new Dictionary<string, string> {
			{ "127.0.0.1", "CN|Beijing|Beijing|None|CHINANET|0|0" },
			{ "10.0.0.2", "US|California|San Jose|None|None|0|0" },
		};
		/// <summary>A blank 1x1 GIF, the placeholder for every flag.</summary>
		static readonly byte[] blankGif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
		static readonly object sync = new object();
		static Dictionary<string, Player> players;
		static Dictionary<string, List<Player>> messages;
		static WebApplication app;

		public static void Main(string[] args)
		{
			Start(int.Parse(args[0]));
			Console.WriteLine("server stand-in on 127.0.0.1:" + args[0]);
			app.WaitForShutdown();
		}

		/// <summary>Starts listening on 127.0.0.1:port with empty data.</summary>
		public static void Start(int port)
		{
			players = new Dictionary<string, Player>();
			messages = new Dictionary<string, List<Player>>();
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			app = builder.Build();
			app.Urls.Add("http://127.0.0.1:" + port);
			const string api = "/RogueCaptainServer/";
			Map(Game, api + "UploadScore", Upload);
			Map(Game, api + "GetMyUserData", (a, c) => {
				Player p = Find(a("imei"));
				return p == null ? Fail() : new { status = Status(p), user = p };
			});
			Map(Game, api + "LeaveMessage", (a, c) => {
				Player p = Find(a("imei"));
				Player m = new Player { imei = a("imei"), name = p?.name, country = p?.country, score = p?.score ?? 0, platform = a("platform"), message = a("message"), time = Now() };
				if (!messages.ContainsKey(a("level"))) messages[a("level")] = new List<Player>();
				messages[a("level")].Add(m);
				if (p != null) p.message = m.message;
				return new { status = "success", user = m };
			});
			Map(Game, api + "GetMessage", (a, c) => {
				List<Player> list;
				return messages.TryGetValue(a("level"), out list) ? new { status = "success", user = list[list.Count - 1] } : Fail();
			});
			Map(Game, api + "Time", (a, c) => Now().ToString());
			Map(Game, api + "Info", (a, c) => new { status = "success", version, min_version, ban_version });
			Map(Game, api + "GetRankData", (a, c) => Ranks(a, false));
			Map(Game, api + "GetLocalRankData", (a, c) => Ranks(a, true));
			Map(Game, api + "GetMyRank", (a, c) => MyRank(a, false));
			Map(Game, api + "GetMyLocalRank", (a, c) => MyRank(a, true));
			Map(Flags, "/images/flags/{country}.gif", (a, c) => blankGif);
			Map(Location, "/location/ip", (a, c) => {
				string address;
				return new { address = places.TryGetValue(c.Connection.RemoteIpAddress.MapToIPv4().ToString(), out address) ? address : "other" };
			});
			app.StartAsync().Wait();
		}

		public static void Stop()
		{
			app.StopAsync().Wait();
			app.DisposeAsync().AsTask().Wait();
		}

		/// <summary>Answers a path of one host; a(name) is the request's field, from the form or the query.</summary>
		static void Map(string host, string path, Func<Func<string, string>, HttpContext, object> answer)
		{
			app.Map(path, async (HttpContext c) => {
				IFormCollection form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
				Func<string, string> a = k => form != null && form.ContainsKey(k) ? form[k].ToString() : c.Request.Query.ContainsKey(k) ? c.Request.Query[k].ToString() : null;
				object r;
				lock (sync) r = answer(a, c);
				return r is string s ? Results.Text(s) : r is byte[] b ? Results.Bytes(b, "image/gif") : Results.Json(r, json);
			}).RequireHost(host);
		}

		/// <summary>Stores the fields sent under the imei, the score only when it beats the one held (a ranking keeps the
		/// best); catbanstudio 1 bans and 0 unbans.</summary>
		static object Upload(Func<string, string> a, HttpContext c)
		{
			if (string.IsNullOrEmpty(a("imei"))) return Fail();
			Player p = Find(a("imei"));
			if (p == null) players[a("imei")] = p = new Player { user_id = players.Count + 1, imei = a("imei"), create_time = Now() };
			p.name = a("name") ?? p.name;
			p.country = a("country") ?? p.country;
			p.platform = a("platform") ?? p.platform;
			p.info = a("info") ?? p.info;
			if (a("score") != null) p.score = Math.Max(p.score, int.Parse(a("score")));
			if (a("catbanstudio") != null) p.banned = a("catbanstudio") == "1";
			p.ip = c.Connection.RemoteIpAddress.MapToIPv4().ToString();
			p.time = Now();
			return new { status = Status(p), user = p };
		}

		/// <summary>The players of the platform (and country) not banned, best score first, paged by start and sum.</summary>
		static object Ranks(Func<string, string> a, bool local)
		{
			List<Player> list = players.Values.Where(p => !p.banned && p.platform == a("platform") && (!local || p.country == a("country")))
				.OrderByDescending(p => p.score).ThenBy(p => p.user_id).Skip(int.Parse(a("start"))).Take(int.Parse(a("sum"))).ToList();
			return new { status = "success", user = Find(a("imei")), data = list };
		}

		/// <summary>The place the score sent would take among the other players of the platform (and the player's country).</summary>
		static object MyRank(Func<string, string> a, bool local)
		{
			Player me = Find(a("imei"));
			if (me == null) return Fail();
			int score = int.Parse(a("score"));
			int rank = 1 + players.Values.Count(p => p != me && !p.banned && p.platform == a("platform") && (!local || p.country == me.country) && p.score > score);
			return new { status = Status(me), rank };
		}

		static Player Find(string imei)
		{
			Player p;
			return imei != null && players.TryGetValue(imei, out p) ? p : null;
		}

		/// <summary>A banned player's own answers say so in their status.</summary>
		static string Status(Player p) { return p.banned ? "ban" : "success"; }

		static object Fail() { return new { status = "fail" }; }

		static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	}
}
