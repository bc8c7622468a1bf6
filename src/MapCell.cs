using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One cell of the map: the building on it, the pirate ships and the wreckage on it (a cell may hold
/// several of those), and the marks it shows, each a child of the MapCell prefab.
/// </summary>
public class MapCell : MonoBehaviour
{
	public int x;
	public int y;
	public bool isvisible;
	public bool isshadow;
	public bool ispinkattack;
	public bool ispinkboss;
	public bool isredcell;

	private BuildBase build;
	private List<BuildBase> pirates = new List<BuildBase>();
	private List<BuildBase> wreckages = new List<BuildBase>();

	/// <summary>
	/// A new cell is hidden and unmarked.
	/// </summary>
	void Awake()
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Records the building on the cell, sorted as mapcellClear takes it off again.
	/// </summary>
	public void addBuild(BuildBase b)
	{
		if (b.type == BuildType.BuildPirate || b.type == BuildType.BuildBoss4Ship)
		{
			pirates.Add(b);
		}
		else if (b.type == BuildType.BuildWreckage)
		{
			wreckages.Add(b);
		}
		else
		{
			build = b;
		}
	}

	public void clearBuild(BuildType t)
	{
		if (build != null && build.type == t)
		{
			build = null;
		}
	}

	public void clearPirate(BuildBase b)
	{
		pirates.Remove(b);
	}

	public void clearWreckage(BuildBase b)
	{
		wreckages.Remove(b);
	}

	public BuildBase getBuildBase()
	{
		return build;
	}

	public BuildBase getPirateBase()
	{
		return pirates.Count > 0 ? pirates[0] : null;
	}

	public BuildBase getwreckageBase()
	{
		return wreckages.Count > 0 ? wreckages[0] : null;
	}

	/// <summary>
	/// A ship can be put on a cell that holds neither a building nor a pirate ship.
	/// </summary>
	public bool isCanPass(bool b)
	{
		return build == null && pirates.Count == 0;
	}

	void show(string child, bool b)
	{
		transform.Find(child).gameObject.SetActive(b);
	}

	public void setBuildRedCell(bool b)
	{
		isredcell = b;
		show("red", b);
	}

	public void setImgVisibleAni(bool b)
	{
		isvisible = b;
		show("img", b);
	}

	public void setPinkBossTarget(bool b)
	{
		ispinkboss = b;
		show("pinkboss", b);
	}

	public void setPinkCellAttack(bool b, BuildType t)
	{
		ispinkattack = b;
		show("pinkattack", b);
	}

	public void setShadown(bool b)
	{
		isshadow = b;
		show("shadow", b);
	}
}
