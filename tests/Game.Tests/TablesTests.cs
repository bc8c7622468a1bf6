/*
 * Checks that the game's binary tables load into their static row lists, that the lookup helpers
 * answer from those rows, that task claiming works on a fresh save, and that a missing or
 * cut-short table keeps what it read. Sea builds each start from scratch and returns the save. The
 * row lists are static and shared between tests, so each test either starts a new game or clears
 * the lists it loads before asserting counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A start of the game: GameMain loads the tables and the save, and its first frame opens the task
/// list; its server calls and the save's uploads fail quietly (http_proxy names a closed local port).
/// </summary>
static class Sea
{
	public static GameData NewGame()
	{
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
		World.Fresh();
		// Cleared so the captain rows that GameMain loads start from an empty list.
		CaptainDef.datas.Clear();
		new GameObject("GameMain").AddComponent<GameMain>();
		Engine.Frame(0.02f);
		return LocalDataPrefs.gameData;
	}

	/// <summary>The next start: the save in memory is forgotten, the files stay.</summary>
	public static GameData Restart()
	{
		World.ClearStatics(typeof(LocalDataPrefs), "gamedata", "gamepro");
		return LocalDataPrefs.gameData;
	}

	/// <summary>The server's clock, set a day ahead of this machine's.</summary>
	public static long ServerTomorrow()
	{
		// 86400000 ms is 24 hours, so the server time is exactly one day ahead of this machine's.
		long t = Tool.currentTimeMillis() + 86400000L;
		LocalDataPrefs.settimebean(new TimeBean(t.ToString()));
		return t;
	}

	public static JavaReader Reader(byte[] b)
	{
		JavaReader r = new JavaReader();
		// Reads from memory, so a test can hand a table's load a byte array such as a truncated
		// copy of the file.
		r.setBinaryReader(new BinaryReader(new MemoryStream(b)));
		return r;
	}
}

public class TablesTests
{
	[Fact]
	public void TablesLoadTheirRowsAndLevelDataAnswersFromThem()
	{
		Sea.NewGame();
		// The counts follow the order of the tables listed below, so a mismatch points at the
		// table whose row count changed.
		Assert.Equal(new[] { 3, 2, 11, 4, 7, 3, 3, 3, 7 }, new[] { BuffInfoDef.datas.Count, BuildDef.datas.Count, BuildInfoDef.datas.Count,
			CaptainDef.datas.Count, TaskInfoDef.datas.Count, HeroDef.datas.Count, WeaponDef.datas.Count, ShipItemDef.datas.Count, SignInDef.datas.Count });
		Assert.Equal("第二关", BuildDef.datas[1].name);
		Assert.Equal(103, BuffInfoDef.datas[2].eventid);
		Assert.Equal("Barracks", LevelData.getBuildInfo((int)BuildType.BuildBarracks).nameen);
		Assert.Equal(1.5f, LevelData.getBuildInfo((int)BuildType.BuildBattery).weaponsup);
		// Shark has no build-info row, and the lookup returns null for it.
		Assert.Null(LevelData.getBuildInfo((int)BuildType.BuildShark));
		Assert.Equal("Gunner", LevelData.getCaptainForLvid(1).nameen);
		Assert.Equal(PlatformTools.kProducts[1], LevelData.getCaptain(5).payid);
		Assert.Equal(6f, LevelData.getCaptain(5).price);
		Assert.Equal(500, HeroDef.datas[1].buyheromoney.getValue());
		Assert.Equal(1006, ShipItemDef.datas[0].id);
		Assert.Equal(new object[] { 10, "weapon1", "铁炮", (int)EnumShipItem.gun, 1.5f, 500 }, new object[] { LevelData.getWeaponItemAtt(1),
			LevelData.getWeaponItemImg(1), LevelData.getWeaponItemName(1), LevelData.getWeaponItemType(1), LevelData.getWeaponItem(1).gunadd, LevelData.getWeaponItem(1).upgrade.getValue() });
		// Language 1 makes getcontent return the English task text.
		LocalDataPrefs.SaveLan(1);
		Assert.Equal("Sink 5 pirate ships", TaskInfoDef.datas[5].getcontent());
		Assert.Equal(10, Data.getTaskSum(1, 1));
	}

	[Fact]
	public void NewSaveCanClaimOneTaskAndTheClaimPaysAndClosesIt()
	{
		GameData g = Sea.NewGame();
		// PageTaskLists.findTaskInfo: above the claimed progress, at or below the current one.
		Func<List<TaskInfoDefBean>> claimable = () => TaskInfoDef.datas.FindAll(t => t.targetvalue.getValue() > g.getTaskPro(t.tasktype).getValue()
			&& t.targetvalue.getValue() <= g.getCurTaskPro(t.tasktype).getValue());
		TaskInfoDefBean task = Assert.Single(claimable());
		Assert.Equal(11, task.tasktype);
		// Claimed as TaskItem does it.
		g.setTaskBeforePro(task.tasktype, task.targetvalue);
		LocalDataPrefs.AddGold(task.money, true);
		Assert.Equal(200, g.getGold());
		// Claimed progress now equals the target, so the task fails the "above claimed progress"
		// test.
		Assert.Empty(claimable());
		// Ten goods raise the current goods progress to another task's target, so exactly one new
		// task becomes claimable.
		g.addGoodsNum(10);
		TaskInfoDefBean goods = Assert.Single(claimable());
		g.AddEnergy(goods.energy.getValue());
		Assert.Equal(11f, g.getEnergy());
	}

	[Fact]
	public void MissingOrShortTableIsLoggedAndKeepsTheRowsRead()
	{
		HeroDef.datas.Clear();
		// A missing file logs two entries and adds no rows.
		Assert.Equal(2, AnalyticsTests.Logged(() => HeroDef.load(PlatformTools.getStreamingAssetsData("/def/Missing.bin"))).Count);
		Assert.Empty(HeroDef.datas);
		byte[] hero = File.ReadAllBytes(Application.streamingAssetsPath + "/def/Hero.bin");
		byte[] captain = File.ReadAllBytes(Application.streamingAssetsPath + "/def/Captain.bin");
		CaptainDef.datas.Clear();
		CaptainDef.maps.Clear();
		Assert.Equal(2, AnalyticsTests.Logged(() =>
		{
			// Dropping the last two bytes cuts the final row short; the complete rows before it
			// stay, leaving 2 of 3 heroes and 3 of 4 captains.
			HeroDef.load(Sea.Reader(hero[..^2]));
			CaptainDef.load(Sea.Reader(captain[..^2]));
		}).Count);
		Assert.Equal(2, HeroDef.datas.Count);
		Assert.Equal(3, CaptainDef.datas.Count);
	}
}
