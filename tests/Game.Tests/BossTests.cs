/*
 * Tests here build a fresh map with NewMap, place bosses and other builds with Add (its last
 * argument giving the hp, as the 30-hp asserts show), then drive boss methods and step Engine time
 * so their timed animations and callbacks run. Each test checks the playing spine animation,
 * cells, hp, phase and how many times its callback ran. Private BuildBase methods are reached
 * through Call. Some expected numbers come from the build table rows, such as a summon's hp of 5
 * and gunpowder of 3.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static BuildingTests;
using static MapTests;

/// <summary>
/// The four bosses' turns on the map: boss 4's move and summons, boss 2's volcano and dive, boss 1's
/// states, boss 3's head and electric area, and the phase changes.
/// </summary>
public class BossTests
{
	/// <summary>
	/// GetMethod gives null for a missing name, so the Invoke then throws NullReferenceException;
	/// an overloaded name throws AmbiguousMatchException, and an exception inside the method
	/// arrives wrapped in TargetInvocationException.
	/// </summary>
	static object Call(BuildBase b, string name, params object[] args)
	{
		return typeof(BuildBase).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, args);
	}

	/// <summary>
	/// FindAll returns a new list, so a count taken from it does not change when map.builds changes
	/// later.
	/// </summary>
	static List<BuildBase> Of(MainMap map, BuildType type)
	{
		return map.builds.FindAll(b => b.type == type);
	}

	[Fact]
	public void Boss4MovesToAVortexAndSummonsLiveShipsAroundIt()
	{
		MainMap map = NewMap();
		BuildBase boss = Add(map, 5, 5, BuildType.BuildBoss4, 30);
		MapCell vortex = Add(map, 1, 1, BuildType.BuildVortex1).mapcell;
		boss.bossgphase = 1;
		boss.boss4ismove = true;
		int done = 0;
		boss.boss4Callback(() => done++);
		boss.boss4Callback(() => done++);
		// Only one of the two calls has called back before any time passes; the other callback
		// comes after the move and summons, at 5.7 seconds in all.
		Assert.Equal(1, done);
		Assert.False(boss.boss4ismove);
		Assert.True(map.isSkillOpera);
		// At 3.7 seconds the boss sits on the vortex, two tornadoes are out and one summoned ship
		// is still fading in, so the skill is still running.
		Engine.Advance(3.7f);
		Assert.Same(vortex, boss.mapcell);
		Assert.Same(boss, vortex.getBuildBase());
		Assert.Equal("42_Corsair1_appear4", Playing(boss.bossspineani));
		Assert.Equal(2, Of(map, BuildType.BuildTornado).Count);
		Assert.True(Of(map, BuildType.BuildBoss4Ship).Single().img.alpha < 0.5f);
		Assert.True(map.isSkillOpera);
		Engine.Advance(2f);
		Assert.Equal(2, done);
		Assert.False(map.isSkillOpera);
		List<BuildBase> ships = Of(map, BuildType.BuildBoss4Ship);
		// Phase 1's cap is four ships, matching the phase 1 row of the theory below.
		Assert.Equal(4, ships.Count);
		Assert.All(ships, s => Assert.True(s.iszhaohuo && s.distanceToMaocell(vortex) is 1 or 2 && s.mapcell.getPirateBase() == s));
		// They come alive with their table row's hp (5) and take a shot.
		Assert.All(ships, s => Assert.Equal(5, s.PirateShipdata.hp));
		ships[0].BeAttack(2, 0, null);
		Assert.Equal(3, ships[0].PirateShipdata.hp);
		// With no vortex on the map it stays on its cell and still ends its turn, camera or not.
		foreach (bool camera in new[] { true, false })
		{
			// Each pass uses a new map without a vortex, so the boss has nowhere to move.
			MainMap bare = NewMap();
			BuildBase still = Add(bare, 5, 5, BuildType.BuildBoss4, 30);
			still.boss4ismove = true;
			int ended = 0;
			still.boss4Callback(() => ended++, camera);
			Engine.Advance(6f);
			Assert.Equal(1, ended);
			Assert.Same(bare.getMapCellofXY(5, 5), still.mapcell);
		}
	}

	/// <summary>
	/// Phase to ship count: 0 gives 2, 1 gives 4, 2 gives 2, 3 gives 8, all on a map with one
	/// vortex at (3, 2) and never on the main ship's cell.
	/// </summary>
	[Theory]
	[InlineData(0, 2)]
	[InlineData(1, 4)]
	[InlineData(2, 2)]
	[InlineData(3, 8)]
	public void Boss4SummonsUpToThePhasesCap(int phase, int cap)
	{
		MainMap map = NewMap();
		BuildBase boss = Add(map, 0, 0, BuildType.BuildBoss4, 30);
		Add(map, 3, 2, BuildType.BuildVortex1);
		boss.bossgphase = phase;
		boss.boss4ismove = true;
		int done = 0;
		boss.boss4Callback(() => done++, false);
		Engine.Advance(5f);
		Assert.Equal(1, done);
		Assert.Equal(cap, Of(map, BuildType.BuildBoss4Ship).Count);
		Assert.DoesNotContain(map.getMainShip().mapcell, Of(map, BuildType.BuildBoss4Ship).Select(s => s.mapcell));
	}

	[Theory]
	[InlineData(false, 3, true)]
	[InlineData(true, 0, false)]
	public void ASunkSummonExplodesOnItsNeighbours(bool ownFire, int shipLoss, bool dizzy)
	{
		MainMap map = NewMap();
		ShipData ship = Ship(map, 20);
		BuildBase summon = Add(map, 3, 2, BuildType.BuildBoss4Ship, 5);
		BuildBase boss = Add(map, 2, 2, BuildType.BuildBoss4, 30);
		BuildBase pirate = Add(map, 4, 2, BuildType.BuildPirate);
		// Own fire goes through setzhaohuo and the private zhaohuoattlogic; otherwise a 5-damage
		// shot sinks the 5-hp summon.
		if (ownFire)
		{
			summon.setzhaohuo(true, 1, 5);
			Call(summon, "zhaohuoattlogic");
		}
		else
		{
			summon.BeAttack(5, 0, null);
		}
		Engine.Advance(2f);
		Assert.DoesNotContain(summon, map.builds);
		// The summon's gunpowder (3, its table row) hits the pirate beside it either way.
		Assert.Equal(7, pirate.PirateShipdata.hp);
		// Shot down, the summon costs the ship 3 and stuns the boss; sunk by its own fire, the
		// ship loses nothing and the boss stays awake; the boss's hp is untouched either way.
		Assert.Equal(20 - shipLoss, ship.hp);
		Assert.Equal(dizzy, boss.isDizziness);
		Assert.Equal(30, boss.PirateShipdata.hp);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 7)]
	[InlineData(2, 3)]
	public void Boss4HitsThePirateAndTheShipOnTheCell(int kind, int loss)
	{
		MainMap map = NewMap();
		ShipData ship = Ship(map, 20);
		BuildBase boss = Add(map, 2, 3, BuildType.BuildBoss4, 30);
		BuildBase pirate = Add(map, 3, 3, BuildType.BuildPirate);
		boss.PirateShipdata.attack = 7;
		// Kinds 0 and 2 deal a fixed 3 and kind 1 deals the boss's attack of 7, so the 10-hp
		// pirate ends at 3 and the 20-hp ship at 13.
		Call(boss, "boss4Attack", kind, map.getMainShip().mapcell);
		Assert.Equal(10 - loss, pirate.PirateShipdata.hp);
		Assert.Equal(20 - loss, ship.hp);
	}

	[Fact]
	public void AStunnedBoss2HitByTheShipCrushesAVolcanoThenDivesToTheMiddle()
	{
		MainMap map = NewMap();
		BuildBase boss = Add(map, 1, 1, BuildType.BuildBoss2, 30);
		Add(map, 5, 5, BuildType.BuildVolcano).isWork = true;
		BuildBase volcano = Add(map, 2, 2, BuildType.BuildVolcano);
		volcano.isWork = true;
		BuildBase tail = Add(map, 0, 1, BuildType.BuildBoss2_Tail);
		int done = 0;
		boss.setBoss2Type2(true, null);
		Assert.Equal("16Lobster2_Hit3", Playing(boss.bossspineani));
		boss.BeAttack(12, 0, () => done++);
		// After 1.8 seconds the stun is over, the tail is gone and the crush plays; 1.5 seconds
		// later the volcano at (2, 2) is asleep with its label hidden.
		Engine.Advance(1.8f);
		Assert.False(boss.isDizziness);
		Assert.DoesNotContain(tail, map.builds);
		Assert.Equal("15Lobster1_crush2", Playing(boss.bossspineani));
		Engine.Advance(1.5f);
		Assert.True(volcano.isSleepVolcano && !volcano.labday.gameObject.activeSelf);
		Engine.Advance(1.2f);
		Assert.Equal("14Lobster1_dive1", Playing(boss.bossspineani));
		Assert.True(map.isSkillOpera);
		Engine.Advance(2.6f);
		Assert.Equal(1, done);
		// 12 damage takes 30 to 18, under two thirds of 30, so the boss is in phase 1, having
		// moved from (1, 1) to (3, 3) and facing 2.
		Assert.Equal(18, boss.PirateShipdata.hp);
		Assert.Equal(1, boss.bossgphase);
		Assert.Equal(2, boss.imgdir);
		Assert.Same(boss, map.getMapCellofXY(3, 3).getBuildBase());
		Assert.Null(map.getMapCellofXY(1, 1).getBuildBase());
		Assert.Equal("24Lobster1_Form1", Playing(boss.bossspineani));
		Assert.False(map.isSkillOpera);
	}

	[Theory]
	// the volcano's place from the boss, working, asleep: the direction boss 2 turns to (9: none)
	[InlineData(-1, 0, true, false, 0)]
	[InlineData(0, -1, true, false, 3)]
	[InlineData(1, -1, true, false, 3)]
	[InlineData(-2, 0, true, false, 0)]
	[InlineData(-1, 1, true, false, 2)]
	[InlineData(2, 1, true, false, 9)]
	[InlineData(1, 0, false, false, 9)]
	[InlineData(1, 0, true, true, 9)]
	public void Boss2TurnsToTheFirstWorkingAwakeVolcanoWithinTwoSteps(int dx, int dy, bool work, bool asleep, int dir)
	{
		// With the boss at (3, 2), an offset of (2, 1) gets no turn (9), nor does a volcano not
		// working or already asleep.
		MainMap map = NewMap();
		BuildBase boss = Add(map, 3, 2, BuildType.BuildBoss2, 30);
		BuildBase volcano = Add(map, 3 + dx, 2 + dy, BuildType.BuildVolcano);
		volcano.isWork = work;
		volcano.isSleepVolcano = asleep;
		boss.imgdir = 9;
		int done = 0;
		boss.Boss2AttackVolcano(() => done++);
		Engine.Advance(3.3f);
		Assert.Equal(1, done);
		Assert.Equal(dir, boss.imgdir);
		// The volcano ends asleep if it already was or if the boss turned to it.
		Assert.Equal(asleep || dir != 9, volcano.isSleepVolcano);
	}

	[Fact]
	public void Boss2StrikesTheShipBesideItAndADeadBoss2CallsBackAtOnce()
	{
		MainMap map = NewMap();
		ShipData ship = Ship(map, 20);
		BuildBase boss = Add(map, 3, 2, BuildType.BuildBoss2, 30);
		boss.bossgphase = 2;
		boss.PirateShipdata.attack = 4;
		int done = 0;
		boss.Attack(() => done++);
		Assert.Equal("22Lobster1_atk3", Playing(boss.bossspineani));
		Engine.Advance(1.6f);
		Assert.Equal(1, done);
		// In phase 2 the attack plays atk3 and costs the ship the boss's attack: 20 minus 4 is 16.
		Assert.Equal(16, ship.hp);
		boss.setbuildhp(0);
		// At 0 hp the boss calls back at once, with no time advanced, and its state becomes 6.
		boss.setBossState(3, 0, () => done++);
		Assert.Equal(2, done);
		Assert.Equal(6, boss.bossstate);
	}

	[Fact]
	public void Boss1SwitchesAfterASprintAndChangesPhaseWhenHit()
	{
		MainMap map = NewMap();
		BuildBase boss = Add(map, 2, 3, BuildType.BuildBoss1, 30);
		boss.setSpineAni(boss.bossspineani, "02Shark2_sprint2", false);
		boss.setimgdir(3);
		int done = 0;
		boss.setBoss1Type3(() => done++);
		Assert.Equal("05Shark5_Switch3", Playing(boss.bossspineani));
		// Facing 3 after sprint2 plays Switch3 mirrored, its x scale at -1, and calls back between
		// 1.3 and 1.4 seconds.
		Assert.Equal(-1f, boss.bossspineani.transform.localScale.x);
		Engine.Advance(1.3f);
		Assert.Equal(0, done);
		Engine.Advance(0.1f);
		Assert.Equal(1, done);
		boss.BeAttack(10, 0, () => done++);
		Engine.Advance(1.1f);
		Assert.Equal(2, done);
		Assert.Equal(20, boss.PirateShipdata.hp);
		// 30 minus 10 leaves 20, exactly two thirds, so the phase change reports true and moves to
		// phase 1 without calling its callback, which stays at 2.
		Assert.True(boss.setGphaseState(() => done++));
		Assert.Equal(1, boss.bossgphase);
		Assert.Equal(2, done);
	}

	[Theory]
	// boss, phase, state, direction: the animation, its seconds, what follows it, the state kept
	[InlineData(BuildType.BuildBoss1, 0, 3, 1, "03Shark3_Standby3", 1.33f, null, 3)]
	[InlineData(BuildType.BuildBoss1, 0, 7, 0, "01Shark1_atk5", 0.7f, "03Shark3_Standby4", 3)]
	[InlineData(BuildType.BuildBoss1, 0, 4, 2, "01Shark1_atk1", 0.833f, null, 4)]
	[InlineData(BuildType.BuildBoss2, 0, 1, 1, "11Lobster1_Move", 0f, null, 1)]
	[InlineData(BuildType.BuildBoss2_Tail, 0, 0, 0, "19Lobster4_Standby", 0f, null, 0)]
	[InlineData(BuildType.BuildBoss3, 2, 1, 3, "25_Conger2_dive3_1", 1.8f, null, 1)]
	[InlineData(BuildType.BuildBoss3, 0, 0, 1, "28_Conger1_Spe1_1", 0.33f, "28_Conger1_Spe1_2", 0)]
	[InlineData(BuildType.BuildBoss4, 0, 3, 1, "33_Corsair1_AtkGun2_1", 5.22f, null, 3)]
	public void BossStatesPlayTheirAnimationAndCallBackAfterItsTime(BuildType type, int phase, int state, int dir, string name, float time, string next, int kept)
	{
		BuildBase boss = Add(NewMap(), 3, 1, type, 30);
		boss.bossgphase = phase;
		int done = 0;
		boss.setBossState(state, dir, () => done++);
		Assert.Equal(name, Playing(boss.bossspineani));
		Assert.Equal(kept, boss.bossstate);
		// Just before the state's time the callback has not run, unless the time is 0, when it
		// runs at once; after 2.5 more seconds the next animation plays, or the same one if there
		// is none.
		Engine.Advance(time - 0.05f);
		Assert.Equal(time < 0.05f ? 1 : 0, done);
		Engine.Advance(0.1f);
		Assert.Equal(1, done);
		Engine.Advance(2.5f);
		Assert.Equal(next ?? name, Playing(boss.bossspineani));
	}

	[Fact]
	public void AHitOnBoss3sHeadHurtsItTwiceOverAndAtTwoThirdsItSummonsFourVortexes()
	{
		MainMap map = NewMap();
		BuildBase boss = Add(map, 3, 1, BuildType.BuildBoss3, 30);
		BuildBase head = Add(map, 2, 1, BuildType.BuildBoss3_Head);
		int done = 0;
		head.BeAttack(5, 0, () => done++, false);
		// A 5-damage hit on the head takes 10 from the boss, 30 to 20, and removes the head at
		// once.
		Assert.Equal(20, boss.PirateShipdata.hp);
		Assert.DoesNotContain(head, map.builds);
		Engine.Advance(2.1f);
		Assert.Equal("28_Conger1_Spe1_1", Playing(boss.bossspineani));
		Engine.Advance(0.4f);
		Assert.Equal("31_Conger1_summon3", Playing(boss.bossspineani));
		// The head is destroyed, so the stub's overloaded == counts it as null though the
		// reference is still held.
		Assert.True(head == null);
		Assert.True(map.isSkillOpera);
		Engine.Advance(3.3f);
		Assert.Equal(1, done);
		Assert.Equal(4, Of(map, BuildType.BuildVortex1).Count);
		Assert.Equal(1, boss.bossgphase);
		Assert.False(map.isSkillOpera);
	}

	[Theory]
	// boss, phase, hp of 30: the phase after, what setGphaseState returns, callbacks, vortexes
	[InlineData(BuildType.BuildBoss1, 0, 20, 1, true, 0, 0)]
	[InlineData(BuildType.BuildBoss1, 1, 10, 1, false, 0, 0)]
	[InlineData(BuildType.BuildBoss1, 2, 10, 3, true, 0, 0)]
	[InlineData(BuildType.BuildBoss4, 0, 20, 1, true, 1, 0)]
	[InlineData(BuildType.BuildBoss4, 1, 10, 3, true, 1, 0)]
	[InlineData(BuildType.BuildBoss4, 0, 21, 0, false, 1, 0)]
	[InlineData(BuildType.BuildBoss2, 1, 10, 2, false, 1, 0)]
	[InlineData(BuildType.BuildBoss2, 1, 11, 1, false, 1, 0)]
	[InlineData(BuildType.BuildBoss3, 1, 10, 2, false, 1, 8)]
	[InlineData(BuildType.BuildBoss3, 0, 21, 0, false, 1, 0)]
	public void PhasesChangeAtTwoThirdsAndOneThirdOfMaxHp(BuildType type, int phase, int hp, int after, bool returned, int calls, int vortexes)
	{
		// Thresholds on 30 hp: 20 or less is two thirds, 10 or less one third; 21 and 11 are above
		// them, so no phase change. Boss 1 rows call the callback none of the times, the others
		// once, and only boss 3 going to phase 2 makes its eight vortexes.
		MainMap map = NewMap();
		BuildBase boss = Add(map, 0, 0, type, 30);
		boss.setbuildhp(hp);
		boss.bossgphase = phase;
		int done = 0;
		Assert.Equal(returned, boss.setGphaseState(() => done++));
		Engine.Advance(4.5f);
		Assert.Equal(after, boss.bossgphase);
		Assert.Equal(calls, done);
		Assert.Equal(vortexes, Of(map, BuildType.BuildVortex1).Count);
	}

	[Theory]
	// boss at (x,3), phase, facing, electric attacks so far: the cells marked
	[InlineData(3, 0, 0, 0, "1,2 1,3 1,4 2,2 2,3 2,4")]
	[InlineData(3, 0, 2, 0, "2,4 2,5 3,4 3,5 4,4 4,5")]
	[InlineData(3, 0, 3, 0, "2,1 2,2 3,1 3,2 4,1 4,2")]
	[InlineData(0, 0, 2, 0, "0,4 0,5 1,4 1,5")]
	[InlineData(0, 1, 1, 0, "1,2 1,3 2,2 2,3 3,2 3,3 4,2 5,2 6,2")]
	[InlineData(0, 2, 1, 1, "1,2 1,3 2,3 2,4 3,2 3,3 4,3 4,4 5,2 6,4")]
	[InlineData(3, 1, 0, 2, "0,2 0,3 1,2 1,3 2,2 2,3")]
	[InlineData(3, 1, 2, 3, "2,4 2,6 3,4 3,5 3,6 4,5")]
	public void Boss3MarksTheCellsItFacesFartherEachPhase(int x, int phase, int dir, int times, string cells)
	{
		// Facing 0 from (3, 3) marks x 1 to 2 and y 2 to 4; from x 0 facing 2 only four cells fit
		// on the map, and later phases and attack counts reach farther or in other shapes.
		MainMap map = NewMap();
		BuildBase boss = Add(map, x, 3, BuildType.BuildBoss3, 30);
		boss.bossgphase = phase;
		boss.imgdir = dir;
		boss.ElectricNearAttackTimes = times;
		int done = 0;
		boss.Boss3NearAttackElectricArea(() => done++);
		// Marked cells are sorted by x, then y, and joined as x,y pairs so the whole area compares
		// as one string.
		Assert.Equal(cells, string.Join(" ", map.maps.Values.Where(c => c.ispinkboss).OrderBy(c => c.x).ThenBy(c => c.y).Select(c => c.x + "," + c.y)));
		Engine.Advance(0.45f);
		// The marking calls back between 0.45 and 0.55 seconds, not at once.
		Assert.Equal(0, done);
		Engine.Advance(0.1f);
		Assert.Equal(1, done);
	}
}
