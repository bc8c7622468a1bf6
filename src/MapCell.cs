using UnityEngine;

/// <summary>
/// One cell of the map.
/// </summary>
public class MapCell : MonoBehaviour
{
	public int x;
	public int y;

	public void clearBuild(BuildType t)
	{
		throw new System.NotImplementedException();
	}

	public void clearPirate(BuildBase b)
	{
		throw new System.NotImplementedException();
	}

	public void clearWreckage(BuildBase b)
	{
		throw new System.NotImplementedException();
	}

	public BuildBase getBuildBase()
	{
		throw new System.NotImplementedException();
	}

	public BuildBase getPirateBase()
	{
		throw new System.NotImplementedException();
	}

	public BuildBase getwreckageBase()
	{
		throw new System.NotImplementedException();
	}

	public bool isCanPass(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setBuildRedCell(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setImgVisibleAni(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setPinkBossTarget(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setPinkCellAttack(bool b, BuildType t)
	{
		throw new System.NotImplementedException();
	}

	public void setShadown(bool b)
	{
		throw new System.NotImplementedException();
	}
}
