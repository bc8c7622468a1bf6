using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The main part of the building base: the fields and the shared steps the other BuildBase parts use.
/// MainMap.AddBuildFromType makes a building from the BuildBase prefab; Awake binds its children.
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
	// Where the shot's effect sits on each side, in MainMap.FindMapCells' order: left, right, down, up.
	public Vector3[] spineanipos0 = { new Vector3(-50f, 0f) };
	public Vector3[] spineanipos1 = { new Vector3(50f, 0f) };
	public Vector3[] spineanipos2 = { new Vector3(0f, -50f) };
	public Vector3[] spineanipos3 = { new Vector3(0f, 50f) };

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

	private UILabel labhp;
	private GameObject targetobj;

	/// <summary>
	/// A new building is out of sight: its images show once setVisibleAni(true) runs.
	/// </summary>
	void Awake()
	{
		imgani = find<UISprite>("imgani");
		img = find<UISprite>("imgani/img");
		imgland = find<UISprite>("imgland");
		labday = find<UILabel>("labday");
		labhp = find<UILabel>("attributeobj/lab");
		attributeobj = labhp.transform.parent.gameObject;
		spineimg = find<UISpineAni>("spineimg");
		spineani1 = find<UISpineAni>("spineani1");
		spineanieff = find<UISpineAni>("spineanieff");
		bossspineani = find<UISpineAni>("bossspineani");
		targetobj = transform.Find("target").gameObject;
		img.gameObject.SetActive(false);
		imgland.gameObject.SetActive(false);
	}

	T find<T>(string path)
	{
		return transform.Find(path).GetComponent<T>();
	}

	public BuildType gettype()
	{
		return type;
	}

	public IEnumerator DelayTimeRun(PageCallBack callback, float time)
	{
		yield return new WaitForSeconds(time);
		if (callback != null)
		{
			callback();
		}
	}

	public bool isDie()
	{
		return PirateShipdata.hp <= 0;
	}

	/// <summary>
	/// moveToRefre waits for every Click to report back; nothing in the code says a click does more.
	/// </summary>
	public void Click(PageCallBack callback, bool b, int i)
	{
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Moves the building from its cell to the given one, on the map and on screen.
	/// </summary>
	public void setMapCell(MapCell cell, PageCallBack callback, bool b = false)
	{
		mapcellClear();
		mapcell = cell;
		cell.addBuild(this);
		transform.localPosition = cell.transform.localPosition;
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// The cell of a vortex on the map, picked at random; null when there is none.
	/// </summary>
	public MapCell getRandomMapCellofVortex()
	{
		List<BuildBase> vortexes = mainMap.builds.FindAll(b => b.type == BuildType.BuildVortex1);
		return vortexes.Count == 0 ? null : vortexes[Random.Range(0, vortexes.Count)].mapcell;
	}

	/// <summary>
	/// The cells that come into view with the building: its own and its neighbours.
	/// </summary>
	public List<MapCell> getVisibleCells()
	{
		return mainMap.FindMapCells(mapcell, 1, true);
	}

	public void RemoveSelf()
	{
		mainMap.builds.Remove(this);
		Clear();
		Destroy(gameObject);
	}

	/// <summary>
	/// imgs[0] is the land under the building, imgs[1] the building itself.
	/// </summary>
	public void setImg(string[] imgs)
	{
		imgland.spriteName = imgs[0];
		img.spriteName = imgs[1];
		img.refreImgSize();
	}

	/// <summary>
	/// Directions 0 and 1 keep the image's x scale 1; directions 2 and 3 mirror it with -1.
	/// </summary>
	public void setimgdir(int dir, bool b = false)
	{
		imgdir = dir;
		img.transform.localScale = new Vector3(dir >= 2 ? -1f : 1f, 1f, 1f);
	}

	/// <summary>
	/// The pop of the image, as setVisibleAni plays it when there is no land image.
	/// </summary>
	public void startImgAni(PageCallBack callback = null)
	{
		imgani.transform.localScale = Vector3.zero;
		Tweener t = DoTweenUtil.DOScale(imgani.gameObject, 1, 0.25f);
		t.SetEase(Ease.OutElastic);
		t.onComplete += () =>
		{
			if (callback != null)
			{
				callback();
			}
		};
	}

	/// <summary>
	/// Fades the building's images in (b) or out over the time.
	/// </summary>
	public void startAlphaAni(bool b, float time)
	{
		TweenAlpha t = TweenAlpha.Begin(gameObject, time, b ? 1f : 0f);
		t.from = b ? 0f : 1f;
		t.tweenFactor = 0f;
	}

	public void setHPobjVisilbe(bool v)
	{
		attributeobj.SetActive(v);
	}

	public void refreAttribute()
	{
		labhp.text = PirateShipdata.hp + "/" + PirateShipdata.maxhp;
	}

	/// <summary>
	/// The code names no sound for a building coming into or going out of view.
	/// </summary>
	public void playSound(bool visible)
	{
	}

	public void setSpineAni(UISpineAni ani, string name, bool loop, int track = 0)
	{
		ani.gameObject.SetActive(true);
		SpineManage.setAni(ani, name, loop, track);
	}

	public void setspinefalse(UISpineAni ani)
	{
		ani.gameObject.SetActive(false);
	}

	public void setTargetSpine(bool v)
	{
		targetobj.SetActive(v);
	}

	public void setDizziness(bool v)
	{
		isDizziness = v;
	}

	/// <summary>
	/// The shot flies while the gun animation that the caller set on spineani1 plays; then it lands.
	/// </summary>
	public void AttackAni(int angle, PageCallBack callback)
	{
		StartCoroutine(DelayTimeRun(callback, Spine.Animation.DefaultDuration));
	}

	/// <summary>
	/// The hit takes one animation's time; the code names no animation for it.
	/// </summary>
	public void BeAttackAni(int attack, PageCallBack callback, bool isshipatt, bool isgunzero)
	{
		StartCoroutine(DelayTimeRun(callback, Spine.Animation.DefaultDuration));
	}

	/// <summary>
	/// A dead barracks stays and shows its ruined image; any other building leaves the map.
	/// </summary>
	public void dielogic(PageCallBack callback, bool isgunzero = false, bool isselfzhaohuo = false)
	{
		// A summon of boss 4 explodes first, with its own gunpowder as boss4Attack deals it; any other
		// type goes on at once.
		boss4ShipBoom(getGunpowder(), () =>
		{
			if (type == BuildType.BuildBarracks)
			{
				refreImg();
			}
			else
			{
				RemoveSelf();
			}
			if (callback != null)
			{
				callback();
			}
		}, isselfzhaohuo);
	}

	/// <summary>
	/// The ghost fire that lights a summoned ship takes one animation's time; the code names no
	/// animation for it.
	/// </summary>
	public void startAniGuiHuo(PageCallBack callback)
	{
		StartCoroutine(DelayTimeRun(callback, Spine.Animation.DefaultDuration));
	}

	/// <summary>
	/// The volcano's clock shows the idle days left.
	/// </summary>
	public void clockAniVolcano()
	{
		labday.text = (VolcanoIdleDay - VolcanoDay).ToString();
	}

	/// <summary>
	/// A hit on a boss (or on boss 2's tail, which shares the body's hp) shows on the boss's hp bar,
	/// as the tail's and the head's hits in BeAttack refresh it; the hp itself is already taken.
	/// </summary>
	public void BossBeattack(int attack, PageCallBack callback, bool isshipatt, bool isgunzero = false)
	{
		mainMap.getGameUI().setBossHpObj();
		if (callback != null)
		{
			callback();
		}
	}

	public void setBossGphase(int gphase, PageCallBack callback)
	{
		bossgphase = gphase;
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Boss 2 strikes the main ship beside it with its attack (state 6, facing the ship), as Attack
	/// shoots it; with the ship out of reach it only calls back.
	/// </summary>
	public void Boss2Attack(PageCallBack callback)
	{
		int dir = mainMap.getBattleBuildToShip(this);
		if (dir < 0)
		{
			if (callback != null)
			{
				callback();
			}
			return;
		}
		setBossState(6, dir, () =>
		{
			mainMap.getMainShip().BeAttack(getGunpowder(), callback, true, true);
		});
	}

	public void Boss2TailRemove(PageCallBack callback)
	{
		RemoveSelf();
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Type 2 is boss 2's state 2, the stunned loop in which the ship's shots hurt it: b puts it in,
	/// false takes it out to standby.
	/// </summary>
	public void setBoss2Type2(bool b, PageCallBack callback)
	{
		setDizziness(b);
		setBossState(b ? 2 : 0, imgdir, callback);
	}

	/// <summary>
	/// The hit on boss 3 takes one animation's time; the code names no animation for it.
	/// </summary>
	public void Boss3BeattackAni(PageCallBack callback)
	{
		StartCoroutine(DelayTimeRun(callback, Spine.Animation.DefaultDuration));
	}

	/// <summary>
	/// The electric standby loop, which state 0 queues after its first animation.
	/// </summary>
	public void setBoss3ElectricStandby(PageCallBack callback)
	{
		setSpineAni(bossspineani, "28_Conger1_Spe1_2", true);
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// State 0, the first animation of boss 3's electric standby.
	/// </summary>
	public void setBoss3ElectricStandbyBefore(PageCallBack callback)
	{
		setBossState(0, imgdir, callback);
	}
}
