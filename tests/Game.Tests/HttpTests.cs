/*
 * Each test starts a new game with Sea.NewGame, starts GameServer on a free loopback port and
 * sends HttpUtil's requests there through http_proxy; Dispose stops the server and clears the
 * variable. Replies take real time, so Call and Obj start a request with a callback that records
 * the result, then run frames through Until until it arrives or five seconds pass. The tests check
 * the server's answers and what HttpUtil writes into LocalDataPrefs and the game data: version,
 * time, country, flag files, scores, bans, messages, rank lists and the cloud save with its flags.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using ServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// HttpUtil's calls through the WWW stand-in and http_proxy to the server stand-in, started here on
/// a free loopback port, with a GameMain running the coroutines.
/// </summary>
public class HttpTests : IDisposable
{
	/// <summary>
	/// Base of the server's paths; requests reach the local server only through the http_proxy
	/// setting.
	/// </summary>
	const string Api = "http://rc.game-server.example/RogueCaptainServer/";

	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own game and server.
	/// </summary>
	public HttpTests()
	{
		Sea.NewGame();
		int port = FreePort();
		GameServer.Start(port);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	public void Dispose()
	{
		GameServer.Stop();
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	/// <summary>
	/// Binding to port 0 lets the system pick a free port; stopping the listener at once frees it
	/// for the server. Pointing the proxy at a fresh unused port also makes the server unreachable.
	/// </summary>
	internal static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>Runs frames in real time until done (the HTTP round trip takes real time).</summary>
	internal static void Until(Func<bool> done)
	{
		Stopwatch w = Stopwatch.StartNew();
		// After 5000 ms the loop gives up, and the assertion below then fails instead of hanging.
		while (!done() && w.ElapsedMilliseconds < 5000)
		{
			Engine.Frame(0.02f);
			Thread.Sleep(1);
		}
		Assert.True(done());
	}

	/// <summary>
	/// The nullable code stays null until the callback runs, which is how Until knows a reply has
	/// come.
	/// </summary>
	internal static (HttpError code, string text) Call(Action<HttpCallBack> call)
	{
		HttpError? code = null;
		string text = null;
		call((c, s) => { code = c; text = s; });
		Until(() => code != null);
		return (code.Value, text);
	}

	/// <summary>
	/// A separate done flag is needed because null is a valid answer, as the missing-message check
	/// shows.
	/// </summary>
	static object Obj(Action<PageCallBackobj> call)
	{
		bool done = false;
		object got = null;
		call(o => { got = o; done = true; });
		Until(() => done);
		return got;
	}

	static User UserOf(string imei)
	{
		// Parses the GetUserFormImei reply as an httpMessage and returns its user.
		return JsonMapper.ToObject<httpMessage>(Call(cb => HttpUtil.Instance.GetUserFormImei(imei, cb)).text).user;
	}

	[Fact]
	public void VersionTimeAndCountryComeFromTheServer()
	{
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.getVersionInfo(cb)).code);
		Assert.Equal(GameServer.min_version, LocalDataPrefs.getversioninfo().min_version);

		var time = Call(cb => HttpUtil.Instance.getTime(cb));
		// The server's time is at most 5 s behind local time; after settimebean, the game's HTTP
		// clock is within 1 s of it.
		Assert.InRange(long.Parse(time.text) - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -5000, 0);
		LocalDataPrefs.settimebean(new TimeBean(time.text));
		Assert.InRange(Tool.currentTimeMillsHttp() - long.Parse(time.text), 0, 1000);

		string country = null;
		HttpUtil.Instance.getCountryName(s => country = s);
		Until(() => country != null);
		Assert.Equal("CN", country);
		Assert.StartsWith("CN|Beijing", LocalDataPrefs.countryinfo.address);
	}

	[Fact]
	public void FlagIsSavedAndNotFetchedAgain()
	{
		var got = Call(cb => HttpUtil.Instance.downFileCountryImg("CN", cb));
		Assert.Equal((HttpError.success, Application.persistentDataPath + "/archive/country/cn.gif"), got);
		Assert.Equal("GIF89a", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(got.text), 0, 6));
		// With the proxy on an unused port, lowercase cn is still answered with the same path, so
		// the saved file is used; US has no saved file and fails.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
		Assert.Equal(got, Call(cb => HttpUtil.Instance.downFileCountryImg("cn", cb)));
		Assert.Equal(HttpError.fail, Call(cb => HttpUtil.Instance.downFileCountryImg("US", cb)).code);
	}

	[Fact]
	public void UploadStoresThePlayerAndBanAndUnbanMarkItKeepingTheScore()
	{
		LocalDataPrefs.Country = "CN";
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.SubmissionScore("Ann", 40, false, cb)).code);
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.GetUser(cb, false)).code);
		Assert.Equal("Ann", LocalDataPrefs.getName());
		Assert.Equal(40, LocalDataPrefs.getUser().score);
		Assert.Equal("CN", LocalDataPrefs.getUser().country);

		string me = LocalDataPrefs.getUserId();
		// SubmissionScoretest with last flag 1 answers NoError, marks the player banned and
		// renames it xxx; flag 0 unbans it and restores Ann, and the score of 40 is kept
		// throughout.
		Assert.Equal(HttpError.NoError, Call(cb => HttpUtil.Instance.SubmissionScoretest(me, "CN", "xxx", 0, 1, cb)).code);
		Assert.Contains("\"status\":\"ban\"", Call(cb => HttpUtil.Instance.GetUserFormImei(me, cb)).text);
		Assert.Equal("xxx", UserOf(me).name);
		Call(cb => HttpUtil.Instance.SubmissionScoretest(me, "CN", "Ann", 0, 0, cb));
		Assert.Contains("\"status\":\"success\"", Call(cb => HttpUtil.Instance.GetUserFormImei(me, cb)).text);
		Assert.Equal("Ann", UserOf(me).name);
		Assert.Equal(40, UserOf(me).score);
		LocalDataPrefs.Country = string.Empty;
	}

	[Fact]
	public void MessagesAreKeptPerLevelAndLevel100AddsThePort()
	{
		// A message sent with 100 and 3 is read back both with 103 and 7 and with 100 and 3, while
		// 100 and 4 gives null.
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.sendMessage(100, 3, "ahoy", cb)).code);
		Assert.Equal("ahoy", ((httpMessage)Obj(cb => HttpUtil.Instance.getMessage(103, 7, cb))).user.message);
		Assert.Equal("ahoy", ((httpMessage)Obj(cb => HttpUtil.Instance.getMessage(100, 3, cb))).user.getmessage());
		Assert.Null(Obj(cb => HttpUtil.Instance.getMessage(100, 4, cb)));
	}

	[Fact]
	public void FailuresReachTheCallback()
	{
		// A bad reply from a reachable server gives fail, and an unreachable server gives error,
		// with getTime's text then 0.
		Assert.Equal((HttpError.fail, string.Empty), Call(cb => HttpUtil.Instance.Get(Api + "Time", cb)));
		Assert.Equal(HttpError.fail, Call(cb => HttpUtil.Instance.GetUserFormImei("nobody", cb)).code);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
		Assert.Equal(HttpError.error, Call(cb => HttpUtil.Instance.SubmissionScore("Ann", 1, false, cb)).code);
		Assert.Equal((HttpError.error, "0"), Call(cb => HttpUtil.Instance.getTime(cb)));
	}

	/// <summary>
	/// Posts straight to UploadScore with the imei doubling as the name, so the rank lists show
	/// imeis; info carries the save and its flag prefixes.
	/// </summary>
	internal static void Upload(string imei, string country, int score, string info = "")
	{
		Dictionary<string, string> post = new Dictionary<string, string> { { "imei", imei }, { "name", imei }, { "country", country }, { "score", score.ToString() }, { "platform", "0" }, { "info", info } };
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.Post(Api + "UploadScore", post, cb)).code);
	}

	static string Names(object answer)
	{
		return string.Join(" ", ((ScoreMessage)answer).data.Select(b => b.name));
	}

	[Fact]
	public void RankListsAreSortedPagedLocalAndLeaveTheBannedOut()
	{
		LocalDataPrefs.Country = "CN";
		Upload("a", "CN", 30);
		Upload("b", "US", 20);
		Upload("c", "CN", 10);
		Call(cb => HttpUtil.Instance.SubmissionScore("me", 15, false, cb));
		// Global pages of two by score: a 30, b 20, then me 15, c 10. List 1 keeps only CN
		// players.
		Assert.Equal("a b", Names(Obj(cb => HttpUtil.Instance.GetRankData(0, 0, 2, cb))));
		Assert.Equal("me c", Names(Obj(cb => HttpUtil.Instance.GetRankData(0, 2, 2, cb))));
		Assert.Equal("a me c", Names(Obj(cb => HttpUtil.Instance.GetRankData(1, 0, 9, cb))));
		// With last argument 4 the list comes back empty.
		Assert.Equal("", Names(Obj(cb => HttpUtil.Instance.GetRankDataTest(0, 0, 9, "c", 4, cb))));
		// With sumnum at 25, only a's 30 is above it, so the rank is 2.
		LocalDataPrefs.gameData.levelArchives.sumnum = 25;
		Assert.Equal(2, ((RankInfo)Obj(cb => HttpUtil.Instance.GetMyRankData(0, cb))).rank);
		Call(cb => HttpUtil.Instance.SubmissionScoretest("a", "CN", "xxx", 0, 1, cb));
		// Once a is banned it leaves the lists; in the local list, 25 beats c's 10 for rank 1.
		Assert.Equal("b me", Names(Obj(cb => HttpUtil.Instance.GetRankDataTest(0, 0, 2, "c", 0, cb))));
		Assert.Equal(1, ((RankInfo)Obj(cb => HttpUtil.Instance.GetMyRankData(1, cb))).rank);
		LocalDataPrefs.Country = string.Empty;
	}

	[Fact]
	public void GetUserLoadsTheCloudSaveOnlyWhileTheSaveIsUnread()
	{
		GameData g = LocalDataPrefs.gameData;
		g.Gold = new AntiCrackNum(777);
		// The upload with true sends the save holding 777 gold.
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.SubmissionScore("me", 1, true, cb)).code);
		g.Gold = new AntiCrackNum(5);
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.GetUser(cb, true)).code);
		// GetUser with true loads the cloud gold, marks the save read and sets strGuide.
		Assert.Equal((777, true, true), (g.getGold(), g.isread, PlayerPrefs.GetInt("strGuide") == 1));
		g.Gold = new AntiCrackNum(5);
		// A second load finds the save already read and leaves the 5 gold in place, which a
		// restart still shows.
		Call(cb => HttpUtil.Instance.GetUser(cb, true));
		Assert.Equal(5, Sea.Restart().getGold());
		// With the player known, getUserToHttp answers at once and asks no more.
		List<int> answers = new List<int>();
		LocalDataPrefs.setUser(new User());
		// With a user already set, the callback gets 0 at once, and the later GetUser adds no
		// second answer.
		LocalDataPrefs.getUserToHttp(c => answers.Add(c));
		Call(cb => HttpUtil.Instance.GetUser(cb, false));
		Assert.Equal(new[] { 0 }, answers);
	}

	/// <summary>The save the game uploads after a flag has changed it no longer holds the flag.</summary>
	static void Consumed(string word)
	{
		// Polls until the uploaded info no longer contains the word.
		Until(() => !UserOf(LocalDataPrefs.getUserId()).info.Contains(word));
	}

	[Fact]
	public void GetUserFlagsChangeTheSave()
	{
		GameData g = LocalDataPrefs.gameData;
		g.Gold = new AntiCrackNum(777);
		string cloud = g.getUserDataBytes();
		g.Gold = new AntiCrackNum(5);
		// Reset loads the uploaded 777 even though isread is already set.
		g.isread = true;
		Upload(LocalDataPrefs.getUserId(), "CN", 1, "Reset$$" + cloud);
		Call(cb => HttpUtil.Instance.GetUser(cb, true));
		Assert.Equal(777, g.getGold());
		Upload(LocalDataPrefs.getUserId(), "CN", 1, "Recovery$$" + cloud);
		// Recovery brings the gold back to 5, and the game's next upload drops the word.
		Call(cb => HttpUtil.Instance.GetUser(cb, true));
		Assert.Equal(5, g.getGold());
		Consumed("Recovery");

		// Uploading with true marks the player VIP on the next GetUser; the later call with the
		// third flag marks the added captain as bought.
		Assert.Equal(HttpError.success, Call(cb => HttpUtil.Instance.updateGameData(cb, true)).code);
		Call(cb => HttpUtil.Instance.GetUser(cb, true));
		Assert.True(g.isvip);
		Consumed("isVip");
		g.userbean.listcaptain.Add(new CaptainBean(5));
		Call(cb => HttpUtil.Instance.updateGameData(cb, false, true));
		Call(cb => HttpUtil.Instance.GetUser(cb, true));
		Assert.True(g.userbean.listcaptain[1].isbuy);
		Consumed("isCaptaion");

		// Clear replaces the game data with a new object holding 100 gold.
		Upload(LocalDataPrefs.getUserId(), "CN", 1, "Clear");
		Call(cb => HttpUtil.Instance.GetUser(cb, true));
		Assert.NotSame(g, LocalDataPrefs.gameData);
		Assert.Equal(100, LocalDataPrefs.gameData.getGold());
	}
}
