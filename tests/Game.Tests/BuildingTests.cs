/*
 * Each test starts from a fresh map made by NewMap, places buildings with Add, calls one building
 * method, then reads back sprite names, cell links, ship stats or the spine animation now playing.
 * Timed effects are checked by moving the engine clock with Engine.Advance between calls, so each
 * assertion depends on the order of calls and advances around it. Playing is the shared helper for
 * reading animations, and the effect tracks it reads (10 for fire, 12 for waves) are fixed by the
 * building code.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static MapTests;

/// <summary>
/// A building's own state and effects: images, clearing, sail experience, its info page, repairs,
/// fire, and the animations that call back; and the notices over the ship.
/// </summary>
public class BuildingTests
{
	/// <summary>
	/// Reads the name of the animation current on one track of the view's spine state; track 0 is
	/// the default.
	/// </summary>
	internal static string Playing(UISpineAni ani, int track = 0)
	{
		return ani.animation.state.GetCurrent(track).Animation.Name;
	}

	[Fact]
	public void AnIslandShowsItsGoodsItsWaterOrAnEmptyBox()
	{
		BuildBase land = Add(NewMap(), 0, 0, BuildType.Buildland);
		land.materialsBean.water = 2;
		land.refreImg();
		Assert.Equal("Buildland_1", land.img.spriteName);
		// Goods are set while water is still 2, so this check shows goods take precedence over
		// water.
		land.materialsBean.goods = 1;
		land.refreImg();
		Assert.Equal("BuildLandGoods", land.img.spriteName);
		// Clearing goods and water leaves only timber, which selects the box sprite rather than
		// the island sprite.
		land.materialsBean.goods = land.materialsBean.water = 0;
		land.materialsBean.timber = 1;
		land.refreImg();
		Assert.Equal("Buildbox1", land.img.spriteName);
	}

	[Fact]
	public void ClearTakesTheBuildingOffItsCellAndMapcellDisposeOnlyForgetsTheCell()
	{
		MainMap map = NewMap();
		BuildBase pirate = Add(map, 0, 0, BuildType.BuildPirate);
		BuildBase wreck = Add(map, 0, 0, BuildType.BuildWreckage);
		MapCell cell = map.getMapCellofXY(0, 0);
		// Dizziness is set before Clear so the check below shows that Clear also resets it.
		pirate.setDizziness(true);
		pirate.Clear();
		// MapcellDispose only drops the wreck's own cell reference; the cell still points at the
		// wreck, unlike the pirate that Clear removed from its cell.
		wreck.MapcellDispose();
		Assert.Null(cell.getPirateBase());
		Assert.Null(pirate.mapcell);
		Assert.False(pirate.isDizziness);
		Assert.Null(wreck.mapcell);
		Assert.Same(wreck, cell.getwreckageBase());
		// An electric part of boss 3 leaves the cell it faces unmarked.
		Add(map, 3, 3, BuildType.BuildBoss3_up).Clear();
		Assert.False(map.getMapCellofXY(2, 3).ispinkattack);
	}

	[Fact]
	public void SailExperienceIsGivenOnceABuildingAndItsInfoPageShowsItsText()
	{
		MainMap map = NewMap();
		BuildBase pirate = Add(map, 0, 0, BuildType.BuildPirate);
		pirate.PirateShipdata.shipid = 3;
		// The second call adds nothing, because the total below counts the pirate's experience
		// once.
		pirate.OpenBuildSailExp();
		pirate.OpenBuildSailExp();
		Add(map, 1, 0, BuildType.Buildland).OpenBuildSailExp();
		// The expected total is the experience for ship id 3 plus the land's build sail
		// experience, each counted once.
		Assert.Equal(LevelData.getPirateShipExp(3) + Data.getBuildSailExp(BuildType.Buildland), map.getMainShip().sailExp);

		// Language 1 is saved before the page opens, and the labels are compared with the row's
		// nameen and contenten fields.
		LocalDataPrefs.SaveLan(1);
		BuildInfoDefBean row = BuildInfoDef.datas[0];
		// The building type comes from the first info row, so the page always has a row to show.
		Add(map, 2, 0, (BuildType)row.type).ShowBuildInfo();
		Transform page = GameMain.instance.transform.Find("BuildInfo");
		Assert.Equal(row.nameen, page.Find("labname").GetComponent<UILabel>().text);
		Assert.Equal(row.contenten, page.Find("labcontent").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Read against the columns above. Wreckage with 5 timber heals 5 and is removed when isclear
	/// is set. With a hero bonus of 2, the same 5 timber heal 10. A floater heals 2 and keeps its
	/// timber. Captain level 0.5 heals 15 and leaves 5 of 20 timber. A value of 3 spends exactly 3
	/// of 20 timber. On a full ship the timber is used up and max hp rises from 20 to 21. A
	/// barracks stays on the map even with isclear.
	/// </summary>
	[Theory]
	// type, timber, ship hp/max, hero bonus, captain level, value, isclear: healed, max hp, timber left, removed
	[InlineData(BuildType.BuildWreckage, 5, 10, 20, 0, 0f, -1, true, 5, 20, 0, true)]
	[InlineData(BuildType.BuildWreckage, 5, 10, 20, 2, 0f, -1, false, 10, 20, 0, false)]
	[InlineData(BuildType.BuildFloater, 5, 10, 20, 2, 0f, -1, true, 2, 20, 5, true)]
	[InlineData(BuildType.Buildland, 20, 10, 20, 0, 0.5f, -1, false, 15, 20, 5, false)]
	[InlineData(BuildType.Buildland, 20, 10, 20, 0, 0f, 3, false, 3, 20, 17, false)]
	[InlineData(BuildType.Buildland, 20, 20, 20, 0, 0f, -1, true, 0, 21, 0, true)]
	[InlineData(BuildType.BuildBarracks, 4, 10, 20, 0, 0f, -1, true, 4, 20, 0, false)]
	public void RepairTurnsTimberIntoHp(BuildType type, int timber, int hp, int maxhp, int hero, float captain, int value, bool isclear,
		int healed, int newmax, int timberleft, bool removed)
	{
		MainMap map = NewMap();
		ShipData ship = map.getMainShip().shipData;
		ship.hp = hp;
		ship.maxhp = maxhp;
		ship.heroaddmaxhp = hero;
		ship.captainrepairlv = captain;
		BuildBase b = Add(map, 0, 0, type);
		b.materialsBean.timber = timber;
		// A value of -1 puts no cap on the timber spent; the middle argument is true in every row.
		b.RepairShip(value, true, isclear);
		Assert.Equal(hp + healed, ship.hp);
		Assert.Equal(newmax, ship.maxhp);
		// isHaveTimer returns the timber the building still holds after the repair.
		Assert.Equal(timberleft, b.isHaveTimer());
		// Removal is judged only by whether the building is still in map.builds.
		Assert.Equal(removed, !map.builds.Contains(b));
	}

	[Fact]
	public void FireDamagesTheBuildingAndBurnsOn()
	{
		BuildBase b = Add(NewMap(), 0, 0, BuildType.Buildland);
		// Lighting with 3 and 10 sets fireatt to 4 and starts Fire1 on track 10; after 0.8 s the
		// track has moved on to Fire2.
		b.setzhaohuo(true, 3, 10);
		Assert.Equal(4, b.fireatt);
		Assert.Equal("Eff97_Fire1", Playing(b.spineanieff, 10));
		Engine.Advance(0.8f);
		Assert.Equal("Eff97_Fire2", Playing(b.spineanieff, 10));
		// One fire hit of 3 plus 1.1 s leaves the building's hp at 7, with the track back on
		// Fire1.
		b.fireAtt(3);
		Engine.Advance(1.1f);
		Assert.Equal(7, b.PirateShipdata.hp);
		Assert.Equal("Eff97_Fire1", Playing(b.spineanieff, 10));
		// Putting the fire out stores the last argument, 6, as fireatt, zeroes zhaohuonum and
		// switches track 10 to the empty animation.
		b.setzhaohuodata(false, 2, 5, 6);
		Assert.Equal(6, b.fireatt);
		Assert.Equal(0, b.zhaohuonum);
		Assert.Equal("Eff04_No", Playing(b.spineanieff, 10));
	}

	[Fact]
	public void EffectsPlayTheirAnimationAndCallBackAfterIt()
	{
		MainMap map = NewMap();
		BuildBase b = Add(map, 0, 0, BuildType.BuildLifeboat);
		List<string> calls = new List<string>();
		// Callbacks are recorded in the order they fire, not the order they were started. Both
		// bombs finish before the lifeboat, and the shark callback comes last, all within 1.4 s.
		b.LifeboatAni(() => calls.Add("life"));
		Assert.Equal("Eff49_lifeboat1", Playing(b.spineanieff));
		b.bombAni(() => calls.Add("bomb0"), true);
		b.bombAni(() => calls.Add("bomb"));
		b.SharkAni(() => calls.Add("spear"), false);
		Engine.Advance(1.4f);
		Assert.Equal(new[] { "bomb0", "bomb", "life", "spear" }, calls);
		// Wave level 3 with true plays the 1_4 spindrift on track 12.
		b.startBuildWaveAni(3, true);
		Assert.Equal("Eff85_Spindrift1_4", Playing(b.spineanieff, 12));
		// The blast calls back within 0.8 s as the fifth entry and also takes the lifeboat off the
		// map.
		b.LifeboatAniBlastAni(() => calls.Add("blast"));
		Engine.Advance(0.8f);
		Assert.Equal("blast", calls[4]);
		Assert.DoesNotContain(b, map.builds);
	}

	[Fact]
	public void ItemsRiseOneAfterAnotherWithTheirIcons()
	{
		MainMap map = NewMap();
		BuildBase b = Add(map, 3, 2, BuildType.Buildland);
		map.refreMapVisible(null);
		// Each nonzero entry gives one rising icon and the zero entry gives none, so four entries
		// show three icons.
		b.additemani(new List<int> { 2, 0, 3, 1 });
		// After 0.1 s only the first icon has appeared; the others follow one after another.
		Engine.Advance(0.1f);
		Assert.Single(b.GetComponentsInChildren<HpEffect>());
		Engine.Advance(1f);
		List<string> icons = new List<string>();
		// Passing true includes inactive children, so icons that have finished rising are still
		// counted.
		foreach (HpEffect e in b.GetComponentsInChildren<HpEffect>(true))
		{
			icons.Add(e.transform.Find("img").GetComponent<UISprite>().spriteName);
		}
		Assert.Equal(new[] { "food", "gunpowder", "timber" }, icons);
	}

	[Fact]
	public void NoticesOverTheShipPlayOneAtATimeAndChangeItsVigour()
	{
		MainMap map = NewMap();
		// Each call queues one notice; only the first is shown while the others wait.
		SupplyTipBuff first = SupplyTipBuff.showTip(1, map, 0);
		SupplyTipBuff second = SupplyTipBuff.showTip(3, map, 0);
		SupplyTipBuff third = SupplyTipBuff.showTip(4, map, 0);
		Assert.True(first.gameObject.activeSelf);
		Assert.False(second.gameObject.activeSelf || third.gameObject.activeSelf);
		// After 3.9 s the first notice has taken 1 vigour, and the third notice is showing while
		// the second is not.
		Engine.Advance(3.9f);
		Assert.Equal(-1, map.getMainShip().shipData.vigour);
		Assert.True(third.gameObject.activeSelf);
		Assert.False(second.gameObject.activeSelf);
		Engine.Advance(5f);
		// Five more seconds apply the later notices' -10 and +1, for a total of -10.
		Assert.Equal(-1 - 10 + 1, map.getMainShip().shipData.vigour);
		// Once the notices are cleared, the next one plays at once.
		SupplyTipBuff.showTip(1, map, 0);
		SupplyTipBuff.showTip(3, map, 0);
		SupplyTipBuff.clearSupplyTip();
		Assert.True(SupplyTipBuff.showTip(3, map, 0).gameObject.activeSelf);
	}
}
