using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// The map, on the root of the MainMap prefab: MAP_SIZE x MAP_SIZE cells keyed "x_y" in maps, the
/// buildings on them, the main ship, all under "sea", which moves to bring a place into view, and
/// the GameUI above them.
/// </summary>
public class MainMap : MonoBehaviour
{
	public const int MAP_SIZE = 7;
	// The distance between the centres of two neighbouring cells.
	public const int CELL_SIZE = 150;

	public List<BuildBase> builds = new List<BuildBase>();
	public Dictionary<string, MapCell> maps = new Dictionary<string, MapCell>();
	public bool isShowNewBuild;
	public bool isSkillOpera;
	public int themeType = 1;
	private GameObject sea;
	private ShipBase ship;
	private GameUI gameUI;
	private MapCell outside;

	/// <summary>
	/// Lays the cells out, x to the right and y downward, and puts the ship on the centre cell.
	/// </summary>
	void Awake()
	{
		sea = transform.Find("sea").gameObject;
		ship = sea.transform.Find("ship").GetComponent<ShipBase>();
		gameUI = transform.Find("GameUI").GetComponent<GameUI>();
		for (int x = 0; x < MAP_SIZE; x++)
		{
			for (int y = 0; y < MAP_SIZE; y++)
			{
				MapCell cell = Prefabs.addObj(sea, "MapCell").GetComponent<MapCell>();
				cell.x = x;
				cell.y = y;
				cell.transform.localPosition = new Vector3(x * CELL_SIZE, -y * CELL_SIZE);
				maps[x + "_" + y] = cell;
			}
		}
		ship.mapcell = getMapCellofXY(MAP_SIZE / 2, MAP_SIZE / 2);
		ship.transform.localPosition = ship.mapcell.transform.localPosition;
	}

	/// <summary>
	/// A building of the type on the cell, from the BuildBase prefab, with the hp (lvupaddhp) and the
	/// attack (weapons) of its row in the build info table; i is its ship id.
	/// </summary>
	public BuildBase AddBuildFromType(int i, MapCell cell, BuildType type)
	{
		BuildBase build = Prefabs.addObj(sea, "BuildBase").GetComponent<BuildBase>();
		build.type = type;
		build.mainMap = this;
		build.PirateShipdata = new ShipData();
		build.PirateShipdata.shipid = i;
		build.materialsBean = new MaterialsBean();
		build.buildItemBean = new BuildItemDataBean();
		BuildInfoDefBean info = LevelData.getBuildInfo(type.GetHashCode());
		if (info != null)
		{
			build.PirateShipdata.maxhp = info.lvupaddhp;
			build.PirateShipdata.hp = info.lvupaddhp;
			build.PirateShipdata.attack = info.weapons;
			build.buildItemBean.Attack = info.weapons;
		}
		build.setMapCell(cell, null);
		builds.Add(build);
		return build;
	}

	/// <summary>
	/// A building of the type on a random cell that a ship could pass (no building, no pirate ship)
	/// and the ship is not on; none when there is no such cell. Nothing reads arg.
	/// </summary>
	public void AddBuildFromTypeRandomCell(BuildType type, object arg)
	{
		List<MapCell> cells = new List<MapCell>(maps.Values).FindAll(m => m.isCanPass(true) && m != ship.mapcell);
		if (cells.Count > 0)
		{
			AddBuildFromType(0, cells[Random.Range(0, cells.Count)], type);
		}
	}

	/// <summary>
	/// What the map does once boss 2 has crushed the volcano; the code shows nothing beyond going on.
	/// </summary>
	public void Boss2VolcanoLogic(BuildBase volcano, PageCallBack callback)
	{
		if (callback != null)
		{
			callback();
		}
	}

	public BuildBase findBuildOfType(BuildType type)
	{
		return builds.Find(b => b.type == type);
	}

	/// <summary>
	/// With range 1 and no b: the four neighbours [left (x-1), right (x+1), down (y+1), up (y-1)],
	/// null where off the map. Otherwise every cell within range steps, the cell itself only with b.
	/// </summary>
	public List<MapCell> FindMapCells(MapCell cell, int range = 1, bool b = false)
	{
		if (range == 1 && !b)
		{
			return new List<MapCell> { findCell(cell.x - 1, cell.y), findCell(cell.x + 1, cell.y), findCell(cell.x, cell.y + 1), findCell(cell.x, cell.y - 1) };
		}
		List<MapCell> list = new List<MapCell>();
		foreach (MapCell m in maps.Values)
		{
			int d = Mathf.Abs(m.x - cell.x) + Mathf.Abs(m.y - cell.y);
			if (d <= range && (b || d > 0))
			{
				list.Add(m);
			}
		}
		return list;
	}

	/// <summary>
	/// The lines of up to range cells to the left, right, down and up, each from the cell outward.
	/// </summary>
	public List<MapCell>[] FindMapCellsAttack(MapCell cell, int range, bool b)
	{
		int[] dx = { -1, 1, 0, 0 };
		int[] dy = { 0, 0, 1, -1 };
		List<MapCell>[] lists = new List<MapCell>[4];
		for (int i = 0; i < 4; i++)
		{
			lists[i] = new List<MapCell>();
			for (int k = 1; k <= range && findCell(cell.x + dx[i] * k, cell.y + dy[i] * k) != null; k++)
			{
				lists[i].Add(findCell(cell.x + dx[i] * k, cell.y + dy[i] * k));
			}
		}
		return lists;
	}

	/// <summary>
	/// The cells within two steps of a volcano, which boss 2 reaches it from (diagonals included, as
	/// Boss2AttackVolcano's directions show).
	/// </summary>
	public List<MapCell> FindMapCellsVolcano2(MapCell cell)
	{
		return FindMapCells(cell, 2);
	}

	/// <summary>
	/// A boss's phase change begins: the player's operation is held, as boss4Callback holds it.
	/// </summary>
	public void FinishEffBegin(PageCallBack callback)
	{
		setSkillOpera(true);
		if (callback != null)
		{
			callback();
		}
	}

	public void FinishEffEnd(PageCallBack callback)
	{
		setSkillOpera(false);
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// A live building of the type on a neighbour of b's cell.
	/// </summary>
	BuildBase getNearBuild(BuildBase b, BuildType type)
	{
		foreach (MapCell cell in FindMapCells(b.mapcell))
		{
			if (cell != null && cell.getBuildBase() != null && cell.getBuildBase().type == type && !cell.getBuildBase().isDie())
			{
				return cell.getBuildBase();
			}
		}
		return null;
	}

	public BuildBase getBattleBarracks(BuildBase b)
	{
		return getNearBuild(b, BuildType.BuildBarracks);
	}

	/// <summary>
	/// The side (FindMapCells' index) of the barracks that b can attack, or -1.
	/// </summary>
	public int getBattleBuildToBuild(BuildBase b)
	{
		BuildBase barracks = getBattleBarracks(b);
		return barracks == null ? -1 : FindMapCells(b.mapcell).IndexOf(barracks.mapcell);
	}

	public BuildBase getBattleBuildToBuoy(BuildBase b)
	{
		return getNearBuild(b, BuildType.BuildBuoy);
	}

	/// <summary>
	/// The side (FindMapCells' index) of the main ship when b can attack it, or -1.
	/// </summary>
	public int getBattleBuildToShip(BuildBase b)
	{
		return FindMapCells(b.mapcell).IndexOf(ship.mapcell);
	}

	public GameUI getGameUI()
	{
		return gameUI;
	}

	public ShipBase getMainShip()
	{
		return ship;
	}

	/// <summary>
	/// The cell at x, y. Off the map it is one hidden cell that stands for no place, so that a caller
	/// marking the cells beside a line on the edge (Boss3NearAttackElectricArea) marks nothing.
	/// </summary>
	public MapCell getMapCellofXY(int x, int y)
	{
		MapCell cell = findCell(x, y);
		if (cell == null)
		{
			if (outside == null)
			{
				outside = Prefabs.addObj(sea, "MapCell").GetComponent<MapCell>();
				outside.x = -1;
				outside.y = -1;
				outside.gameObject.SetActive(false);
			}
			cell = outside;
		}
		return cell;
	}

	private MapCell findCell(int x, int y)
	{
		MapCell cell;
		maps.TryGetValue(x + "_" + y, out cell);
		return cell;
	}

	public int getThemeType()
	{
		return themeType;
	}

	public bool isGuide()
	{
		return LocalDataPrefs.isGuide();
	}

	public bool isGuide10000()
	{
		return LocalDataPrefs.isGuide10000();
	}

	public void refreMapLocalAni(MapCell cell, PageCallBack callback, float time)
	{
		refreMapLocalAni(cell.transform.localPosition, callback, time);
	}

	/// <summary>
	/// Moves the sea over time so that the place comes to the middle of the screen.
	/// </summary>
	public void refreMapLocalAni(Vector3 pos, PageCallBack callback, float time)
	{
		Tweener t = DoTweenUtil.DOLocalMove(sea, pos * -1f, time);
		t.onComplete += () =>
		{
			if (callback != null)
			{
				callback();
			}
		};
	}

	/// <summary>
	/// Each building is shown while the main ship is within its sight range and hidden otherwise;
	/// the callback runs once every building has finished.
	/// </summary>
	public void refreMapVisible(PageCallBack callback)
	{
		List<BuildBase> list = new List<BuildBase>(builds);
		int num = 0;
		foreach (BuildBase b in list)
		{
			b.setVisibleAni(b.isDistanceView(ship.mapcell), () =>
			{
				num++;
				if (num == list.Count && callback != null)
				{
					callback();
				}
			});
		}
		if (list.Count == 0 && callback != null)
		{
			callback();
		}
	}

	public void setSkillOpera(bool b)
	{
		isSkillOpera = b;
	}

	/// <summary>
	/// A sleeping volcano shows neither its clock nor its day count (as setVisibleAni shows them only
	/// while it is awake).
	/// </summary>
	public void setVolcanoSleep(BuildBase volcano, PageCallBack callback)
	{
		volcano.isSleepVolcano = true;
		volcano.labday.gameObject.SetActive(false);
		volcano.setspinefalse(volcano.spineanieff);
		if (callback != null)
		{
			callback();
		}
	}
}
