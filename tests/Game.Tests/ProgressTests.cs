/*
 * Covers the progress kept in GameData and LocalDataPrefs on a new game. That includes gold and
 * its event, energy and its refill times, daily sign-in and hero cups, new flags, the twelve task
 * counters, weapon and captain upgrades, heroes, purchases and the hex user data. Sea.Restart
 * loads the save from disk again, so an assertion on its result shows a change was stored and not
 * only held in memory.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void GoldAddedAndSpentRaisesTheEventAndIsSaved()
	{
		Sea.NewGame();
		int events = 0;
		EventUtil.Instance.ChangeGoldEvent += () => events++;
		// A new game starts at 100 gold: 100 + 50 - 30 + 5 = 125. AddGold with false raises no
		// event, so only two fire.
		LocalDataPrefs.AddGold(new AntiCrackNum(50));
		LocalDataPrefs.SubGold(new AntiCrackNum(30));
		LocalDataPrefs.AddGold(new AntiCrackNum(5), false);
		Assert.Equal(125, LocalDataPrefs.getGlod());
		Assert.Equal(2, events);
		Assert.Equal(125, Sea.Restart().getGold());
		// Spending nothing or less leaves the purse as it was.
		LocalDataPrefs.SubGold(new AntiCrackNum(0));
		LocalDataPrefs.SubGold(new AntiCrackNum(-5));
		Assert.Equal(125, LocalDataPrefs.getGlod());
		// The uploads' runner: a callback waits for the next frame.
		int ran = 0;
		GameMain.instance.StartCoroutinenext(() => ran++);
		Assert.Equal(0, ran);
		UnityEngine.Engine.Frame(0.1f);
		Assert.Equal(1, ran);
	}

	[Fact]
	public void EnergySpentRefillsOnServerTimeAndEnergyAdded()
	{
		GameData g = Sea.NewGame();
		long server = Sea.ServerTomorrow();
		int events = 0;
		EventUtil.Instance.ChangeEnergyEvent += () => events++;
		Assert.Equal(LevelData.getMaxEnergy(), g.getEnergy());
		// Energy starts full, 10 here. The first spend stamps starttime with server time and puts
		// endtime one refill interval later.
		g.subEnergy();
		Assert.Equal(9f, g.getEnergy());
		Assert.Equal(server, g.starttime, 1000.0);
		Assert.Equal(LevelData.getAddEnergyTime(), g.endtime - g.starttime);
		long end = g.endtime;
		// A second spend while a refill runs pushes endtime one more interval out.
		g.subEnergy();
		Assert.Equal(end + LevelData.getAddEnergyTime(), g.endtime);
		g.AddEnergy(5);
		// AddEnergy can go over the maximum: 8 + 5 = 13. Only AddEnergy raised the event; spending
		// did not.
		Assert.Equal(13f, g.getEnergy());
		Assert.Equal(1, events);
		// Above the maximum, spending sets no refill time.
		g.subEnergy();
		Assert.Equal(12f, g.getEnergy());
		Assert.Equal(end + LevelData.getAddEnergyTime(), g.endtime);
	}

	[Fact]
	public void SignInVipAndHeroCupsCountByServerDay()
	{
		GameData g = Sea.NewGame();
		int events = 0;
		EventUtil.Instance.ChangeHeroGoldEvent += () => events++;
		long day = Sea.ServerTomorrow();
		Assert.False(g.isSignIn());
		Assert.True(g.signIn());
		// Sign-in works once per server day.
		Assert.False(g.signIn());
		Assert.True(g.isSignIn());
		g.addHeroCup(new AntiCrackNum(6));
		Assert.True(g.isCanAddCup());
		g.addHeroCup(new AntiCrackNum(4));
		// 6 + 4 = 10 cups from play reach the day's cap.
		Assert.False(g.isCanAddCup());
		// Cups from the sign-in do not count toward the day's cap.
		g.addHeroCup(new AntiCrackNum(3), false, true);
		g.subHeroCup(new AntiCrackNum(2));
		Assert.Equal(new[] { 21, 10, 3 }, new[] { g.HeroCup.getValue(), g.getAdAddCupNum(), events });
		// Moving the stored server time one day ahead (86400000 ms) reopens both the cup cap and
		// sign-in, and signdays reaches 2.
		LocalDataPrefs.settimebean(new TimeBean((day + 86400000L).ToString()));
		Assert.True(g.isCanAddCup());
		Assert.True(g.signIn());
		Assert.Equal(2, g.signdays);
		g.setvip();
		Assert.True(Sea.Restart().isvip);
	}

	[Fact]
	public void DiscoveriesCountAsNewUntilSeen()
	{
		GameData g = Sea.NewGame();
		Func<int[]> news = () => new[] { g.getNewBuildNum(), g.getNewItemNum(), g.getNewHerosNum() };
		Assert.Equal(new[] { 0, 0, 0 }, news());
		// Boss 2 comes with its tail.
		g.AddBuild((int)BuildType.BuildBoss2);
		g.AddListItem((int)Materials.meat);
		g.addListHeros(2);
		// A hero added twice still counts as one new hero.
		g.addListHeros(2);
		Assert.Equal(new[] { 2, 1, 1 }, news());
		Assert.True(g.isNewBuild((int)BuildType.BuildBoss2_Tail) && g.isNewItem((int)Materials.meat) && g.isNewHero(2));
		g.refreNewBuild();
		g.refreNewItem();
		g.refreNewhero();
		Assert.Equal(new[] { 0, 0, 0 }, news());
		Assert.False(g.isNewHero(2));
		// A weapon is new until it is looked at; the starter one never is.
		Assert.False(g.userbean.isHaveNewWeapon());
		string uid = g.userbean.addWeaponItem(2);
		Assert.True(g.userbean.isHaveNewWeapon());
		// isnewweapon answers true and marks the weapon seen, so afterwards no new weapon is left.
		Assert.True(g.userbean.isnewweapon(uid));
		Assert.False(g.userbean.isHaveNewWeapon());
	}

	[Fact]
	public void PortsAndTheTwelveTaskCounters()
	{
		GameData g = Sea.NewGame();
		g.setCurPortIndex(3);
		// A lower index leaves the current port at 3 but is kept in PortNum.
		g.setCurPortIndex(2);
		Assert.Equal(new[] { 3, 2 }, new[] { g.getCurPortIndex(), g.PortNum });
		g.setCurPortIndex(8);
		g.addGoodsNum(4);
		g.addKillPirateNum();
		g.setSailExpLv(3);
		g.setSailExpLv(1);
		g.addLvupWeaponNum();
		g.addEventNum();
		g.addkillBatteryNum();
		g.addUseSkillNum();
		g.addlvupCaptainNum();
		g.setkillBossNum(2);
		g.setshipid(2);
		g.addZhenBaoNum(5);
		int[] counts = { 4, 4, 1, 3, 1, 1, 1, 1, 1, 2, 2, 5 };
		// Types 1 to 12 follow the calls above in order, and setSailExpLv kept the higher 3.
		// getTaskPro reads 0 until setTaskBeforePro copies the current count into it.
		for (int type = 1; type <= 12; type++)
		{
			Assert.Equal(counts[type - 1], g.getCurTaskPro(type).getValue());
			Assert.Equal(0, g.getTaskPro(type).getValue());
			g.setTaskBeforePro(type, g.getCurTaskPro(type));
			Assert.Equal(counts[type - 1], g.getTaskPro(type).getValue());
		}
	}

	[Fact]
	public void WeaponLevelsUpForItsPriceUpToItsMaximum()
	{
		GameData g = Sea.NewGame();
		UserBean u = g.userbean;
		string uid = u.ShipItemId[0];
		WeaponItemBean w = u.getWeaponItem(uid);
		LocalDataPrefs.AddGold(new AntiCrackNum(4900));
		// LevelupWeapon is not public, so reflection calls it, asking for level 3; 5000 gold drops
		// to 4500.
		typeof(UserBean).GetMethod("LevelupWeapon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(u, new object[] { uid, 3 });
		// Charged once, at the price of the level it had.
		Assert.Equal(4500, g.getGold());
		Assert.Equal(new[] { 3, 14, 16, 800, 1100, 387, 14 }, new[] { w.lv, w.getvalue(), w.getgunnum(), w.getupgrade().getValue(),
			w.getupgradeprice().getValue(), w.getresolve().getValue(), u.getCannonAttack() });
		// addlv stops at level 5.
		for (int i = 0; i < 5; i++)
		{
			w.addlv();
		}
		Assert.Equal(5, w.lv);
		Assert.False(w.iscanlevelup());
		Assert.Equal(0, u.getArmor());
		// The starter weapon adds no armor; weapon 2 in slot 1 adds 30.
		u.ShipItemId[1] = u.addWeaponItem(2);
		Assert.Equal(30, u.getAddArmor());
	}

	[Fact]
	public void CaptainsUnlockByLevelOrIdAndLevelUp()
	{
		GameData g = Sea.NewGame();
		UserBean u = g.userbean;
		Assert.Equal(5, u.getSkillCount());
		// Unlocking returns the captain's type the first time and -1 once it is unlocked, whether
		// looked up by level or by id.
		Assert.Equal(new[] { 1, -1, 2, -1 }, new[] { u.unLockCaptainType(1), u.unLockCaptainType(1), u.unLockCaptainTypeOfCpid(2), u.unLockCaptainTypeOfCpid(2) });
		Assert.Equal(2, u.getNewCaptainNum());
		u.refreNewCaptain();
		Assert.False(u.isNewCapatin(2));
		u.buycaptain(1);
		Assert.True(u.getCaptainBean(1).isbuy);
		for (int i = 0; i < 7; i++)
		{
			// Seven level-ups stop at 5, and the skill count rises from 5 to 10.
			u.lvupcaptioan(0);
		}
		Assert.Equal(5, u.getCaptainBean(0).lv.getValue());
		Assert.Equal(10, u.getSkillCount());
		u.setCaptainid(2);
		Assert.Equal(2, u.getCaptainType());
		Assert.Same(u.getCaptainBean(2), u.getCaptainBeanFromType(2));
	}

	[Fact]
	public void HeroesAndRepairKits()
	{
		GameData g = Sea.NewGame();
		UserBean u = g.userbean;
		// Hero 1 is free; hero 2 has a price and hero 3 is not a crew hero.
		Assert.Equal(new List<int> { 1 }, u.getHaveHeros().ConvertAll(h => h.heroid));
		Assert.False(u.getHeroBean(2).isbuy);
		u.getHeroBean(2).isbuy = true;
		u.getHeroBean(3).isbuy = true;
		Assert.Equal(new List<int> { 1, 2 }, u.getHaveHeros().ConvertAll(h => h.heroid));
		Assert.Equal(2, u.getRepairItem().num);
		u.AddRepairItem(3);
		Assert.Equal(5, u.getRepairItem().num);
	}

	[Fact]
	public void PurchaseGivesVipOrCaptainFive()
	{
		GameData g = Sea.NewGame();
		// A start lists the captains on sale.
		g.userbean.refrecaptain();
		// Product 1 buys captain 5 and product 0 sets vip.
		g.setiosPurchase(PlatformTools.kProducts[1], "receipt1");
		Assert.True(g.userbean.getCaptainBean(5).isbuy);
		Assert.False(g.isvip);
		g.setiosPurchase(PlatformTools.kProducts[0], "receipt2");
		// The repeated receipt is stored once, and the list survives a restart.
		g.setiosPurchase(PlatformTools.kProducts[0], "receipt2");
		Assert.True(g.isvip);
		Assert.Equal(new List<string> { "receipt1", "receipt2" }, Sea.Restart().iosPurchases);
	}

	[Fact]
	public void UserDataGoesOutAsHexAndComesBack()
	{
		GameData g = Sea.NewGame();
		g.addKillPirateNum();
		HttpUserData h = g.toHttpUserData();
		Assert.Equal(new[] { 100, 1, 1 }, new[] { h.Gold, h.killPirateNum, h.shipid });
		// The weapon list is shared by reference, not copied.
		Assert.Same(g.userbean.ListWeaponItem, h.ListWeaponItem);
		string hex = g.getUserDataBytes();
		Assert.Matches("^[0-9A-F]+$", hex);
		LocalDataPrefs.AddGold(new AntiCrackNum(900));
		// An empty string is not read, so isread stays false. The hex then restores 100 gold over
		// the added 900 and saves it.
		g.setByteData(string.Empty);
		Assert.False(g.isread);
		g.setByteData(hex);
		Assert.True(g.isread);
		Assert.Equal(100, Sea.Restart().getGold());
	}
}
