/*
 * Each test builds a map, gives the ship a set hp with Ship, places attacking and attacked
 * buildings, starts a shot and then advances the clock. A shot's effects land only after its
 * flight time, so hp, gunpowder and targets are read only after Engine.Advance. Completion
 * callbacks count how many shots have ended, including shots at targets that are already dead.
 */
using UnityEngine;
using Xunit;
using static MapTests;

/// <summary>
/// Shots between the buildings and the ship: who is shot, what the shot costs and does, and death.
/// </summary>
public class CombatTests
{
	/// <summary>
	/// Index of gunpowder in a building's nums array, the count a shot spends.
	/// </summary>
	const int GUN = (int)Materials.gunpowder;

	[Fact]
	public void APirateShootsTheShipAndSpendsItsGunpowderWhenTheShotLands()
	{
		MainMap map = NewMap();
		ShipData ship = Ship(map, 20);
		ship.heroattup = 30;
		BuildBase pirate = Add(map, 2, 3, BuildType.BuildPirate);
		pirate.PirateShipdata.attack = 7;
		pirate.PirateShipdata.nums[GUN] = 10;
		int done = 0;
		pirate.Attack(() => done++);
		// 0.9 s in, the shot has not landed, so the gunpowder is still full; it is spent only on
		// impact.
		Engine.Advance(0.9f);
		Assert.Equal(10, pirate.PirateShipdata.nums[GUN]);
		Engine.Advance(0.2f);
		Assert.Equal(1, done);
		// With attack 7 and heroattup 30 the ship loses 9, and the gunpowder drops by that same 9.
		Assert.Equal(20 - 9, ship.hp);
		Assert.Equal(10 - 9, pirate.PirateShipdata.nums[GUN]);
	}

	[Fact]
	public void AShotGoesToABuoyBeforeTheShipAndToABarracksWhenNothingElseIsNear()
	{
		MainMap map = NewMap();
		ShipData ship = Ship(map, 20);
		ship.buildhp = 10;
		BuildBase buoy = Add(map, 2, 4, BuildType.BuildBuoy, 3);
		BuildBase barracks = Add(map, 5, 6, BuildType.BuildBarracks);
		BuildBase first = Add(map, 2, 3, BuildType.BuildPirate);
		BuildBase second = Add(map, 5, 5, BuildType.BuildPirate);
		first.PirateShipdata.attack = second.PirateShipdata.attack = 4;
		first.Attack(null);
		second.Attack(null);
		// The buoy beside the first pirate loses only 1 of its 3 hp and the ship is untouched. The
		// second pirate's 4 damage lands on the barracks and also lowers the ship's buildhp from
		// 10 to 6.
		Engine.Advance(2.5f);
		Assert.Equal(2, buoy.PirateShipdata.hp);
		Assert.Equal(20, ship.hp);
		Assert.Equal(6, barracks.PirateShipdata.hp);
		Assert.Equal(6, ship.buildhp);
	}

	[Fact]
	public void AKilledPirateLeavesTheMapAndCountsAsEliminated()
	{
		MainMap map = NewMap();
		BuildBase pirate = Add(map, 2, 3, BuildType.BuildPirate, 3);
		BuildBase rock = Add(map, 1, 3, BuildType.Buildrock);
		// The kill count is read first, so the check is relative to whatever the game data already
		// held.
		int kills = LocalDataPrefs.gameData.killPirateNum.getValue();
		int done = 0;
		rock.PirateShipdata.attack = 5;
		rock.AttackBuild(pirate, () => done++, 0);
		Engine.Advance(2.5f);
		Assert.Equal(1, done);
		Assert.DoesNotContain(pirate, map.builds);
		Assert.Null(map.getMapCellofXY(2, 3).getPirateBase());
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(pirate == null);
		Assert.Equal(kills + 1, LocalDataPrefs.gameData.killPirateNum.getValue());
	}

	[Fact]
	public void ABuoyLosesOneHpAHitAndADeadTargetOnlyCallsBack()
	{
		MainMap map = NewMap();
		BuildBase buoy = Add(map, 0, 0, BuildType.BuildBuoy, 2);
		BuildBase barracks = Add(map, 1, 0, BuildType.BuildBarracks, 2);
		int done = 0;
		// The buoy loses 1 hp whatever the damage; the barracks at 2 hp dies from 9 but stays on
		// the map with its dead sprite.
		buoy.BeAttack(9, 4, () => done++);
		barracks.BeAttack(9, 0, () => done++);
		Engine.Advance(2f);
		Assert.Equal(1, buoy.PirateShipdata.hp);
		Assert.True(barracks.isDie());
		Assert.Contains(barracks, map.builds);
		Assert.Equal("BuildBarracks_1_2", barracks.img.spriteName);
		// A hit on the dead barracks only calls back, so hp stays at -7 (2 minus the first 9).
		barracks.BeAttack(9, 0, () => done++);
		Assert.Equal(3, done);
		Assert.Equal(-7, barracks.PirateShipdata.hp);
	}

	/// <summary>
	/// Only Boss2 hit from the ship while not dizzy takes 0; dizziness, a non-ship source or
	/// another building type passes the full 5.
	/// </summary>
	[Theory]
	[InlineData(BuildType.BuildBoss2, false, true, 0)]
	[InlineData(BuildType.BuildBoss2, true, true, 5)]
	[InlineData(BuildType.BuildBoss2, false, false, 5)]
	[InlineData(BuildType.BuildPirate, false, true, 5)]
	public void Boss2TakesNothingFromTheShipUnlessDizzy(BuildType type, bool dizzy, bool fromShip, int taken)
	{
		BuildBase b = Add(NewMap(), 0, 0, type);
		b.setDizziness(dizzy);
		Assert.Equal(taken, b.getBeAttackNum(5, fromShip));
	}

	[Fact]
	public void BossPartsPassTheirDamageToTheBodyAndBoss4MovesWhenHit()
	{
		MainMap map = NewMap();
		BuildBase boss2 = Add(map, 0, 0, BuildType.BuildBoss2, 100);
		BuildBase boss3 = Add(map, 6, 6, BuildType.BuildBoss3, 100);
		BuildBase boss4 = Add(map, 6, 0, BuildType.BuildBoss4, 100);
		Add(map, 1, 0, BuildType.BuildBoss2_Tail).BeAttack(3, 0, null, false);
		Add(map, 5, 6, BuildType.BuildBoss3_Head).BeAttack(3, 0, null, false);
		boss4.BeAttack(3, 0, null);
		// A tail hit of 3 costs Boss2 12 and a head hit of 3 costs Boss3 6. Boss4 loses nothing
		// from its 3 and starts moving instead.
		Assert.Equal(100 - 12, boss2.PirateShipdata.hp);
		Assert.Equal(100 - 6, boss3.PirateShipdata.hp);
		Assert.Equal(100, boss4.PirateShipdata.hp);
		Assert.True(boss4.boss4ismove);
	}
}
