using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main part of the building base: the fields and the shared steps the other BuildBase parts use.
/// </summary>
public partial class BuildBase : BaseObject
{
	public BuildType type;
	public MainMap mainMap;
	public MapCell mapcell;

	public BuildItemDataBean buildItemBean;
	public MaterialsBean materialsBean;
	public ShipData PirateShipdata;

	public UISprite img;
	public UISprite imgani;
	public UISprite imgland;
	public UILabel labday;
	public GameObject attributeobj;
	public UISpineAni spineimg;
	public UISpineAni spineani1;
	public UISpineAni spineanieff;
	public UISpineAni bossspineani;
	public Vector3[] spineanipos0;
	public Vector3[] spineanipos1;
	public Vector3[] spineanipos2;
	public Vector3[] spineanipos3;

	public int imgdir;
	public bool isvisible;
	public bool isWork;
	public bool isAddSailExp;
	public bool isDizziness;
	public int shiParalysisDay;
	public int fireatt;
	public int ElectricNearAttackTimes;

	public int VolcanoDay;
	public int VolcanoIdleDay;
	public bool isSleepVolcano;

	public bool iszhaohuo;
	public int zhaohuocount;
	public int zhaohuonum;

	public int bossstate;
	public int bossgphase;
	public int bossattdir;
	public bool boss4ismove;

	public BuildType gettype()
	{
		return type;
	}

	public IEnumerator DelayTimeRun(PageCallBack callback, float time)
	{
		throw new System.NotImplementedException();
	}

	public bool isDie()
	{
		throw new System.NotImplementedException();
	}

	public void Click(PageCallBack callback, bool b, int i)
	{
		throw new System.NotImplementedException();
	}

	public void setMapCell(MapCell cell, PageCallBack callback, bool b = false)
	{
		throw new System.NotImplementedException();
	}

	public MapCell getRandomMapCellofVortex()
	{
		throw new System.NotImplementedException();
	}

	public List<MapCell> getVisibleCells()
	{
		throw new System.NotImplementedException();
	}

	public void RemoveSelf()
	{
		throw new System.NotImplementedException();
	}

	public void setImg(string[] imgs)
	{
		throw new System.NotImplementedException();
	}

	public void setimgdir(int dir, bool b = false)
	{
		throw new System.NotImplementedException();
	}

	public void startImgAni(PageCallBack callback = null)
	{
		throw new System.NotImplementedException();
	}

	public void startAlphaAni(bool b, float time)
	{
		throw new System.NotImplementedException();
	}

	public void setHPobjVisilbe(bool v)
	{
		throw new System.NotImplementedException();
	}

	public void refreAttribute()
	{
		throw new System.NotImplementedException();
	}

	public void playSound(bool visible)
	{
		throw new System.NotImplementedException();
	}

	public void setSpineAni(UISpineAni ani, string name, bool loop, int track = 0)
	{
		throw new System.NotImplementedException();
	}

	public void setspinefalse(UISpineAni ani)
	{
		throw new System.NotImplementedException();
	}

	public void setTargetSpine(bool v)
	{
		throw new System.NotImplementedException();
	}

	public void setDizziness(bool v)
	{
		throw new System.NotImplementedException();
	}

	public void AttackAni(int angle, PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void BeAttackAni(int attack, PageCallBack callback, bool isshipatt, bool isgunzero)
	{
		throw new System.NotImplementedException();
	}

	public void dielogic(PageCallBack callback, bool isgunzero = false, bool isselfzhaohuo = false)
	{
		throw new System.NotImplementedException();
	}

	public void startAniGuiHuo(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void clockAniVolcano()
	{
		throw new System.NotImplementedException();
	}

	public void BossBeattack(int attack, PageCallBack callback, bool isshipatt, bool isgunzero = false)
	{
		throw new System.NotImplementedException();
	}

	public void setBossGphase(int gphase, PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void Boss2Attack(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void Boss2TailRemove(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void setBoss2Type2(bool b, PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void Boss3BeattackAni(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void setBoss3ElectricStandby(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}

	public void setBoss3ElectricStandbyBefore(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}
}
