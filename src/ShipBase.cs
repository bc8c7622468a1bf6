using UnityEngine;

/// <summary>
/// The player's ship on the map.
/// </summary>
public class ShipBase : BaseObject
{
	public MapCell mapcell;
	public ShipData shipData;
	public int shipdir;

	public MapCell getMapCell()
	{
		return mapcell;
	}

	public void addEliminatePirate()
	{
		throw new System.NotImplementedException();
	}

	public void addShipSailExp(int exp, PageCallBack callback, bool b)
	{
		throw new System.NotImplementedException();
	}

	public void addsubHpeffect(int hp, bool ismax)
	{
		throw new System.NotImplementedException();
	}

	public void BeAttack(int att, PageCallBack callback, bool b1, bool b2)
	{
		throw new System.NotImplementedException();
	}

	public void BeAttackToPirate(int att, BuildBase from, PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public int getBuildAtt()
	{
		throw new System.NotImplementedException();
	}

	public int getBuildImgLv()
	{
		throw new System.NotImplementedException();
	}

	public int getBuildlv()
	{
		throw new System.NotImplementedException();
	}

	public bool isTelescope()
	{
		throw new System.NotImplementedException();
	}

	public void spineRepairHpEff()
	{
		throw new System.NotImplementedException();
	}

	public void VigourEff(int v)
	{
		throw new System.NotImplementedException();
	}
}
