using UnityEngine;

/// <summary>
/// The player's ship on the map ("sea/ship" in the MainMap prefab), with its data. The player's own
/// buildings (the barracks) keep their level and hp in the ship's data too.
/// </summary>
public class ShipBase : BaseObject
{
	public MapCell mapcell;
	public ShipData shipData = new ShipData();
	public int shipdir;
	public int sailExp;
	public bool telescope;

	private UISpineAni spineeff;

	void Awake()
	{
		spineeff = transform.Find("spineeff").GetComponent<UISpineAni>();
	}

	public MapCell getMapCell()
	{
		return mapcell;
	}

	public void addEliminatePirate()
	{
		LocalDataPrefs.gameData.addKillPirateNum();
	}

	public void addShipSailExp(int exp, PageCallBack callback, bool b)
	{
		sailExp += exp;
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// The hp the ship gained rises over it, in yellow when it is max hp.
	/// </summary>
	public void addsubHpeffect(int hp, bool ismax)
	{
		showNum(hp, ismax ? "Y" : "W");
	}

	void showNum(int num, string color)
	{
		HpEffect eff = Prefabs.addObj(gameObject, Prefabs.HpEffect).GetComponent<HpEffect>();
		eff.setLab(num, 0, color);
		eff.startAni(Vector3.zero, 0f);
	}

	public void BeAttack(int att, PageCallBack callback, bool b1, bool b2)
	{
		shipData.addNum(Materials.hp, -att, false);
		showNum(-att, "R");
		if (callback != null)
		{
			callback();
		}
	}

	public void BeAttackToPirate(int att, BuildBase from, PageCallBack callback)
	{
		BeAttack(att, callback, true, true);
	}

	/// <summary>
	/// The barracks' attack at its level: the table's weapons, and lvupaddatt for each level above 1.
	/// </summary>
	public int getBuildAtt()
	{
		BuildInfoDefBean info = LevelData.getBuildInfo(BuildType.BuildBarracks.GetHashCode());
		return info == null ? 0 : info.weapons + info.lvupaddatt * (getBuildlv() - 1);
	}

	public int getBuildImgLv()
	{
		return shipData.buildlv;
	}

	public int getBuildlv()
	{
		return shipData.buildlv;
	}

	public bool isTelescope()
	{
		return telescope;
	}

	public void spineRepairHpEff()
	{
		spineeff.gameObject.SetActive(true);
		SpineManage.setAni(spineeff, "RepairHpEff", false, 0);
	}

	public void VigourEff(int v)
	{
		shipData.vigour += v;
		showNum(v, "W");
	}
}
