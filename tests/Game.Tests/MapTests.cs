/*
 * Checks the map a new game builds from the MainMap prefab. It covers the MAP_SIZE by MAP_SIZE
 * grid with the main ship on (3,3), neighbour and attack-line lookups, buildings sharing a cell,
 * and which buildings the ship can see. Each test starts from NewMap and places buildings with
 * Add. Sight results only settle once Engine.Advance lets refreMapVisible finish and call back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The map that the MainMap prefab makes: its cells, the neighbours, the buildings that
/// AddBuildFromType puts on it, and what the ship can see.
/// </summary>
public class MapTests
{
	/// <summary>A new game with the map under its GameMain, as a level starts.</summary>
	internal static MainMap NewMap()
	{
		Sea.NewGame();
		return Prefabs.addObj(GameMain.instance.gameObject, "MainMap").GetComponent<MainMap>();
	}

	internal static BuildBase Add(MainMap map, int x, int y, BuildType type, int hp = 10)
	{
		BuildBase b = map.AddBuildFromType(0, map.getMapCellofXY(x, y), type);
		b.setbuildmaxhp(hp);
		b.setbuildhp(hp);
		return b;
	}

	internal static ShipData Ship(MainMap map, int hp)
	{
		ShipData ship = map.getMainShip().shipData;
		ship.hp = ship.maxhp = hp;
		return ship;
	}

	[Fact]
	public void TheMapHoldsItsCellsTheShipAndTheBuildings()
	{
		MainMap map = NewMap();
		Assert.Equal(MainMap.MAP_SIZE * MainMap.MAP_SIZE, map.maps.Count);
		Assert.Same(map.getMapCellofXY(3, 3), map.getMainShip().mapcell);
		MapCell c = map.getMapCellofXY(0, 3);
		// Neighbours come back in the order x-1, x+1, y+1, y-1. Column 0 has no x-1 cell, so that
		// slot holds null rather than being dropped.
		Assert.Equal(new[] { null, map.getMapCellofXY(1, 3), map.getMapCellofXY(0, 4), map.getMapCellofXY(0, 2) }, map.FindMapCells(c));
		// The lines follow the same direction order. Index 0 points off the map and stays empty;
		// index 1 runs rightward for the range of 2.
		List<MapCell>[] lines = map.FindMapCellsAttack(c, 2, false);
		Assert.Empty(lines[0]);
		Assert.Equal(new[] { map.getMapCellofXY(1, 3), map.getMapCellofXY(2, 3) }, lines[1]);

		BuildBase pirate = Add(map, 0, 3, BuildType.BuildPirate);
		BuildBase land = Add(map, 0, 3, BuildType.Buildland);
		Assert.Equal(new[] { pirate, land }, map.builds);
		Assert.Same(pirate, c.getPirateBase());
		Assert.Same(land, c.getBuildBase());
		// Moving the pirate clears it from its old cell.
		pirate.setMapCell(map.getMapCellofXY(1, 3), null);
		Assert.Null(c.getPirateBase());
		Assert.Same(pirate, map.getMapCellofXY(1, 3).getPirateBase());
	}

	[Fact]
	public void ABuildingInSightShowsAndIsAddedToTheSaveTheFirstTime()
	{
		MainMap map = NewMap();
		BuildBase near = Add(map, 1, 3, BuildType.BuildLighthouse);
		BuildBase far = Add(map, 0, 0, BuildType.BuildLighthouse);
		int done = 0;
		// The callback must run exactly once. near is two cells from the ship; far, at (0,0),
		// stays hidden.
		map.refreMapVisible(() => done++);
		Engine.Advance(1f);
		Assert.Equal(1, done);
		Assert.True(near.isvisible && near.img.gameObject.activeSelf);
		Assert.False(far.isvisible);
		Assert.True(map.getMapCellofXY(2, 3).isvisible);
		// The first sighting of a type records it, keyed by the enum's hash code, and opens the
		// new-building page.
		Assert.True(LocalDataPrefs.gameData.isListBuildOk(BuildType.BuildLighthouse.GetHashCode()));
		Assert.True(GameMain.instance.transform.Find("PageNewBuildItem").gameObject.activeSelf);
	}

	[Theory]
	[InlineData(BuildType.BuildPirate, 4, false, true)]
	[InlineData(BuildType.BuildPirate, 5, false, false)]
	[InlineData(BuildType.BuildPirate, 5, true, true)]
	[InlineData(BuildType.BuildLighthouse, 3, false, true)]
	[InlineData(BuildType.BuildLighthouse, 4, false, false)]
	[InlineData(BuildType.Buildland, 2, false, true)]
	[InlineData(BuildType.Buildland, 3, false, false)]
	[InlineData(BuildType.Buildrock, 1, false, true)]
	[InlineData(BuildType.Buildrock, 2, false, false)]
	public void SightRangeComesFromTheTypeAndTheTelescope(BuildType type, int distance, bool telescope, bool seen)
	{
		MainMap map = NewMap();
		BuildBase b = Add(map, 0, 0, type);
		map.getMainShip().telescope = telescope;
		// The tested cell lies distance steps from the building's (0,0) cell, with x taking up to
		// 6 and y the rest; distance 4 gives (4,0). The telescope widens the pirate's reach from 4
		// to 5.
		Assert.Equal(seen, b.isDistanceView(map.getMapCellofXY(System.Math.Min(distance, 6), distance - System.Math.Min(distance, 6))));
	}
}
