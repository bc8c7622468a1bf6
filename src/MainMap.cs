using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The map: the cells and the buildings on them.
/// </summary>
public class MainMap
{
	public const int MAP_SIZE = 7;

	public List<BuildBase> builds = new List<BuildBase>();
	public Dictionary<string, MapCell> maps = new Dictionary<string, MapCell>();
	public bool isShowNewBuild;

	public BuildBase AddBuildFromType(int i, MapCell cell, BuildType type)
	{
		throw new System.NotImplementedException();
	}

	public void AddBuildFromTypeRandomCell(BuildType type, object arg)
	{
		throw new System.NotImplementedException();
	}

	public void Boss2VolcanoLogic(BuildBase volcano, PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public BuildBase findBuildOfType(BuildType type)
	{
		throw new System.NotImplementedException();
	}

	public List<MapCell> FindMapCells(MapCell cell, int range = 1, bool b = false)
	{
		throw new System.NotImplementedException();
	}

	public List<MapCell>[] FindMapCellsAttack(MapCell cell, int range, bool b)
	{
		throw new System.NotImplementedException();
	}

	public List<MapCell> FindMapCellsVolcano2(MapCell cell)
	{
		throw new System.NotImplementedException();
	}

	public void FinishEffBegin(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void FinishEffEnd(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public BuildBase getBattleBarracks(BuildBase b)
	{
		throw new System.NotImplementedException();
	}

	public int getBattleBuildToBuild(BuildBase b)
	{
		throw new System.NotImplementedException();
	}

	public BuildBase getBattleBuildToBuoy(BuildBase b)
	{
		throw new System.NotImplementedException();
	}

	public int getBattleBuildToShip(BuildBase b)
	{
		throw new System.NotImplementedException();
	}

	public GameUI getGameUI()
	{
		throw new System.NotImplementedException();
	}

	public ShipBase getMainShip()
	{
		throw new System.NotImplementedException();
	}

	public MapCell getMapCellofXY(int x, int y)
	{
		throw new System.NotImplementedException();
	}

	public int getThemeType()
	{
		throw new System.NotImplementedException();
	}

	public bool isGuide()
	{
		throw new System.NotImplementedException();
	}

	public bool isGuide10000()
	{
		throw new System.NotImplementedException();
	}

	public void refreMapLocalAni(MapCell cell, PageCallBack callback, float time)
	{
		throw new System.NotImplementedException();
	}

	public void refreMapLocalAni(Vector3 pos, PageCallBack callback, float time)
	{
		throw new System.NotImplementedException();
	}

	public void refreMapVisible(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void setSkillOpera(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setVolcanoSleep(BuildBase volcano, PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}
}
