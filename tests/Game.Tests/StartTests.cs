/*
 * Runs the game's start against a local game server. GameMain fetches the version, the server
 * time, the country and then this device's player. The scoreboard's admin row looks a player up,
 * bans and unbans. Each test gets a fresh world and its own port, and the game's HTTP calls reach
 * the server through the http_proxy environment variable.
 */
using System;
using System.Net;
using System.Net.Http;
using ServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and the administrators' scoreboard row against the server stand-in, started here on a
/// free loopback port; HTTP round trips run frames in real time (HttpTests.Until).
/// </summary>
public class StartTests : IDisposable
{
	const string Row = "GameMain/userMessageItem/";
	readonly int port = HttpTests.FreePort();

	public StartTests()
	{
		World.Fresh();
		// These are static, so they are cleared and StartGame waits for a freshly fetched country.
		CaptainDef.datas.Clear();
		LocalDataPrefs.Country = string.Empty;
		GameServer.Start(port);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	public void Dispose()
	{
		// The proxy, country and music switch outlive the test, so they are undone here.
		GameServer.Stop();
		Environment.SetEnvironmentVariable("http_proxy", null);
		LocalDataPrefs.Country = string.Empty;
		MusicPlayer.setPlayering(true);
	}

	/// <summary>Starts the game and runs it until the version, the time and the country have come.</summary>
	static void StartGame()
	{
		new GameObject("GameMain").AddComponent<GameMain>();
		HttpTests.Until(() => LocalDataPrefs.Country != string.Empty && LocalDataPrefs.gettimebean() != null
			&& LocalDataPrefs.getversioninfo() != null);
	}

	[Fact]
	public void StartAsksTheServerForItsPlayerShowsItsNameOpensTheTaskListAndKeepsMusicOff()
	{
		using (HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + port) }))
		{
			// A score uploaded under this device's user id makes the server know the player as Bob
			// before the start.
			client.GetStringAsync("http://rc.game-server.example/RogueCaptainServer/UploadScore?name=Bob&country=CN&score=5&platform=0&info=&imei="
				+ LocalDataPrefs.getUserId()).Wait();
		}
		LocalDataPrefs.isMusic = false;
		StartGame();
		Assert.Equal("CN", LocalDataPrefs.Country);
		Assert.InRange(Tool.currentTimeMillsHttp() - Tool.currentTimeMillis(), -5000, 5000);
		HttpTests.Until(() => LocalDataPrefs.getUser() != null);
		Assert.Equal("Bob", LocalDataPrefs.getName());
		// The title bar, open before the answer came, shows the player the server knows.
		Assert.Equal("Bob", Ui.Text(Ui.Bar + "nameobj/labname"));
		Assert.Equal("100", Ui.Text(Ui.Bar + "moneyobj/labmoney"));
		AudioSource music = GameMain.instance.GetComponent<AudioSource>();
		// With music off, the menu track is loaded but silent until music is switched on.
		Assert.Equal(("Menu", false), (music.clip.name, music.isPlaying));
		MusicPlayer.setPlayering(true);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void AdminRowShowsThePlayerBansAfterAskingAndUnbansAtOnce()
	{
		StartGame();
		HttpTests.Upload("bob", "US", 40);
		Prefabs.addObj(GameMain.instance.gameObject, "userMessageItem").GetComponent<userMessageItem>()
			.initdata(new ScoreBean { imei = "bob", name = "bob", country = "US", score = 40 }, 1, 0);
		Engine.Advance(0.1f);
		// The view button asks the server for the player, and the page fills in when the answer
		// arrives.
		Assert.True(Ui.Click(Row + "btnchakan"));
		HttpTests.Until(() => Ui.Text("GameMain/PageUserInfo/page/labscore") == "40");
		Assert.Equal(("bob", "US"), (Ui.Text("GameMain/PageUserInfo/page/labname"), Ui.Text("GameMain/PageUserInfo/page/labcountry")));

		Ui.Click(Row + "btnfenghao");
		// The ban button first asks for confirmation. Closing the message sends nothing, and only
		// OK sends the ban.
		Assert.Equal("是否封号", Ui.Text("GameMain/PageMessage/page/labmsg"));
		Assert.True(Ui.Click("GameMain/PageMessage/page/btnclose"));
		Assert.Null(NGUIHost.Find("GameMain/PageMessage"));
		Ui.Click(Row + "btnfenghao");
		Assert.True(Ui.Click("GameMain/PageMessage/page/btnok"));
		Assert.Null(NGUIHost.Find("GameMain/PageMessage"));
		HttpTests.Until(() => Ui.Text("GameMain/GameTip") == "ban成功");
		Assert.Contains("\"status\":\"ban\"", HttpTests.Call(cb => HttpUtil.Instance.GetUserFormImei("bob", cb)).text);
		// The tip removes itself within 1.6 s.
		Engine.Advance(1.6f);
		Assert.Null(NGUIHost.Find("GameMain/GameTip"));

		// Unbanning goes to the server without asking first.
		Ui.Click(Row + "btnjiefeng");
		HttpTests.Until(() => Ui.Text("GameMain/GameTip") == "解ban成功");
		Assert.Contains("\"status\":\"success\"", HttpTests.Call(cb => HttpUtil.Instance.GetUserFormImei("bob", cb)).text);
		Engine.Advance(1.6f);
		// A proxy on a free port with nothing listening makes the next request fail, so the tip
		// shows the failure text.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + HttpTests.FreePort());
		Ui.Click(Row + "btnjiefeng");
		HttpTests.Until(() => Ui.Text("GameMain/GameTip") != null);
		Assert.StartsWith("通信失败", Ui.Text("GameMain/GameTip"));
	}
}
