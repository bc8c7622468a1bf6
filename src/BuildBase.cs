/*
 * Runs the map-building side of turns: gathering what reacts when the main ship arrives, playing
 * effect animations with delayed callbacks, choosing sprites from type and stock, clearing cell
 * registrations, firing guns at the ship or buildings, taking damage (boss tail and head parts
 * pass it to their boss) and revealing buildings within view range. Most steps are chained through
 * PageCallBack continuations, so a caller's callback fires only after the animations before it
 * finish. Many delays run as coroutines on GameMain.instance, so they go on even if this building
 * is removed first. Damage and hit points live in each building's PirateShipdata.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Debug = System.Diagnostics.Debug;
using Event = UnityEngine.Event;
using Random = UnityEngine.Random;

public partial class BuildBase : BaseObject
{
	/// <summary>
	/// Gathers two kinds of buildings. Tornado, cloud and vortex buildings on the main ship's own
	/// cell are taken first. Then shark and dolphin buildings on the cells that FindMapCells
	/// returns for that cell are added. Each one gets Click, and the finishing steps (caller
	/// callback, map visibility refresh, button and attack-distance UI refresh) run once every
	/// Click callback has reported back.
	/// </summary>
	private void moveToRefre(PageCallBack callback)
	{
		MapCell mapCellofXY = mainMap.getMainShip().mapcell;

		List<BuildBase> aress = new List<BuildBase>();

		for (int i = 0; i < mainMap.builds.Count; i++)
		{
			BuildBase buildBase = mainMap.builds[i];
			var mapcell = buildBase.mapcell;
			if (mapcell == mapCellofXY)
			{
				if (buildBase.type == BuildType.BuildTornado ||
				    buildBase.type == BuildType.BuildCloud ||
				    buildBase.type == BuildType.BuildVortex1)
				{
					aress.Add(buildBase);
				}
			}
		}

		// Null entries in the found cells are skipped, and only shark or dolphin buildings on them
		// are taken.
		var castss = mainMap.FindMapCells(mapCellofXY);
		for (var i = 0; i < castss.Count; i++)
		{
			if (castss[i] == null)
			{
				continue;
			}

			var build = castss[i].getBuildBase();
			if (build != null)
			{
				if (build.type == BuildType.BuildShark ||
				    build.type == BuildType.BuildDolphin)
				{
					aress.Add(build);
				}
			}
		}

		// count is fixed before any Click starts, and clicked counts completions. With three
		// buildings the finishing block runs on the third callback, whatever order they arrive in.
		int count = aress.Count;
		int clicked = 0;

		print("疾风---------------count" + count);
		if (count > 0)
		{
			for (int i = 0; i < aress.Count; i++)
			{
				aress[i].Click(new PageCallBack(() =>
				{
					clicked++;
					print("疾风---------------num" + clicked);
					if (clicked >= count)
					{
						if (callback != null)
						{
							callback.Invoke();
						}

						mainMap.refreMapVisible(new PageCallBack(() => { }));
						mainMap.getGameUI().refrebutton();
						mainMap.getGameUI().refreattackdis();
					}
				}), false, -1);
			}
		}
		else
		{
			if (callback != null)
			{
				callback.Invoke();
			}

			mainMap.refreMapVisible(new PageCallBack(() => { }));
			mainMap.getGameUI().refrebutton();
			mainMap.getGameUI().refreattackdis();
		}
	}

	/// <summary>
	/// Shows the effect spine, plays the first lifeboat effect once and calls back after 1 s. The
	/// delay runs on this object, not on GameMain.
	/// </summary>
	public void LifeboatAni(PageCallBack callback)
	{
		spineanieff.gameObject.SetActive(true);
		setSpineAni(spineanieff, "Eff49_lifeboat1", false, 0);
		StartCoroutine(DelayTimeRun(new PageCallBack(() =>
		{
			if (callback != null)
			{
				callback();
			}
		}), 1f));
	}

	/// <summary>
	/// Plays the second lifeboat effect, then after 0.7 s removes this building before invoking the
	/// callback. Callers therefore see the lifeboat already gone.
	/// </summary>
	public void LifeboatAniBlastAni(PageCallBack callback)
	{
		spineanieff.gameObject.SetActive(true);
		setSpineAni(spineanieff, "Eff50_lifeboat2", false, 0);
		StartCoroutine(DelayTimeRun(new PageCallBack(() =>
		{
			RemoveSelf();
			if (callback != null)
			{
				callback();
			}
		}), 0.7f));
	}

	/// <summary>
	/// The callback fires once: at 1.3 s when isfood is false, at 1.7 s when it is true.
	/// </summary>
	public void SharkAni(PageCallBack callback, bool isfood)
	{
		spineanieff.gameObject.SetActive(true);
		// randomtime only feeds the food branch's delay further down. The spear branch starts its
		// own 1.3 s delay here on this object.
		float randomtime = 1.3f;
		if (isfood)
		{
			setSpineAni(spineanieff, "Eff42_Shark2", false, 0);
			// In the food case the building's own spine image is hidden while the shark effect
			// plays.
			setspinefalse(spineimg);
			randomtime = 1.7f;
		}
		else
		{
			setSpineAni(spineanieff, "Eff58_Spear", false, 0);
			StartCoroutine(DelayTimeRun(new PageCallBack(() =>
			{
				if (callback != null)
				{
					callback();
				}
			}), 1.3f));
		}

		// Started on GameMain rather than on this object, so the delay still completes if this
		// building is deactivated or removed meanwhile; the other path has its own delay above.
		if (isfood)
		{
			GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
			{
				if (callback != null)
				{
					callback();
				}
			}), randomtime));
		}
	}


	/// <summary>
	/// 移动到当前建筑地块，开启探险值
	/// </summary>
	public void OpenBuildSailExp()
	{
		// isAddSailExp makes the sail experience a one-time grant per building. Pirates look it up
		// by their ship id, all other types by building type. The flag is set straight after the
		// grant call, without waiting for its UI-refresh callback.
		if (isAddSailExp == false)
		{
			if (type == BuildType.BuildPirate)
			{
				int getAdd = LevelData.getPirateShipExp(PirateShipdata.shipid);
				mainMap.getMainShip().addShipSailExp(getAdd,
					new PageCallBack(() =>
					{
						mainMap.getGameUI().refreShipSail();
					})
					, true);
			}
			else
			{
				int getAdd = Data.getBuildSailExp(type);
				mainMap.getMainShip().addShipSailExp(getAdd,
					new PageCallBack(() =>
					{
						mainMap.getGameUI().refreShipSail();
					})
					, true);
			}

			isAddSailExp = true;
		}
	}

	public void ShowBuildInfo()
	{
		// The BuildInfo page opens only when LevelData has an entry keyed by the type's hash code.
		// Otherwise nothing happens.
		BuildInfoDefBean buildInfo = LevelData.getBuildInfo(gettype().GetHashCode());
		if (buildInfo != null)
		{
			BuildInfo info = PageManage.startPage(Prefabs.BuildInfo).GetComponent<BuildInfo>();
			info.setBuildInfo(this);
		}
	}

	/// <summary>
	/// 刷新状态图片和亮灭状态
	/// </summary>
	public void refreImg()
	{
		//离岛
		if (type == BuildType.Buildland)
		{
			// For an island, goods take priority and show the goods sprite. Once water reaches
			// zero the sprite goes blank, or shows the box when other materials remain. Otherwise
			// the image is picked by water amount, level and map theme, and animated.
			if (materialsBean.isExistGoods())
			{
				img.spriteName = "BuildLandGoods";
				img.refreImgSize();
				return;
			}

			if (materialsBean.water <= 0)
			{
				img.spriteName = "";
				if (!materialsBean.isNull())
				{
					img.spriteName = "Buildbox1";
				}

				return;
			}

			setImg(EnumUnit.getBuildImg(type, materialsBean.water, getbuildlv(), mainMap.getThemeType(), mainMap));
			startImgAni();
		}
		else if (type == BuildType.Buildannimal)
		{
			// Animal islands mirror the island rules, but use meat and the BuildMeat image set,
			// and play no image animation.
			if (materialsBean.isExistGoods())
			{
				img.spriteName = "BuildLandGoods";
				img.refreImgSize();
				return;
			}

			if (materialsBean.meat <= 0)
			{
				img.spriteName = "";
				if (!materialsBean.isNull())
				{
					img.spriteName = "Buildbox1";
				}

				return;
			}

			setImg(EnumUnit.getBuildImg(BuildType.BuildMeat, materialsBean.meat, getbuildlv(), mainMap.getThemeType(),
				mainMap));
		}
		else if (type == BuildType.BuildBarracks)
		{
			if (isDie())
			{
				// Barracks images always use a fixed amount of 10 and theme 1 at the ship's image
				// level. A dead barracks shows the second name with "_2" appended.
				int shiplv = mainMap.getMainShip().getBuildImgLv();
				var arrs = EnumUnit.getBuildImg(type, 10, shiplv, 1, null);
				arrs[1] = arrs[1] + "_2";
				setImg(arrs);
			}
			else
			{
				int shiplv = mainMap.getMainShip().getBuildImgLv();
				var arrs = EnumUnit.getBuildImg(type, 10, shiplv, 1, null);
				// Alive: the image animation plays only when the sprite is about to change. The
				// level-up effect plays while the HP display is hidden for 1.5 s. That delay runs
				// on GameMain, and the new image is set last.
				if (arrs.Length > 1)
				{
					if (img.spriteName != arrs[1])
					{
						startImgAni();
					}
				}

				spineanieff.gameObject.SetActive(true);
				SpineManage.setAni(spineanieff, "Eff51_Levelup", false, 1);
				setHPobjVisilbe(false);

				GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() => { setHPobjVisilbe(true); }),
					1.5f));
				setImg(arrs);
			}
		}
	}

	public void getvalue()
	{
		int water = 1;

		if (type == BuildType.Buildland)
		{
			water = materialsBean.water;
		}
	}


	//清除信息
	public void mapcellClear()
	{
		// Does nothing when the building has no cell. Registration is removed in three ways:
		// pirates and boss-4 ships through clearPirate, wreckage through clearWreckage, and every
		// other type by its type.
		if (mapcell != null)
		{
			if (type == BuildType.BuildPirate || type == BuildType.BuildBoss4Ship)
			{
				mapcell.clearPirate(this);
			}
			else if (type == BuildType.BuildWreckage)
			{
				mapcell.clearWreckage(this);
			}
			else
			{
				mapcell.clearBuild(type);
			}

			// Pink attack marking is cleared on the building's own cell for pirates and batteries.
			// For boss-3 electric parts it is cleared on the neighbouring cell in the part's
			// direction. For example, Boss3_up at (5,7) clears (4,7), and Boss3_left at (5,7)
			// clears (5,8).
			if (type == BuildType.BuildPirate || type == BuildType.BuildBattery)
			{
				mapcell.setPinkCellAttack(false, type);
			}
			else if (EnumUnit.isBoss3TypeElectric(type))
			{
				int x = mapcell.x;
				int y = mapcell.y;
				if (type == BuildType.BuildBoss3_up)
				{
					x--;
				}
				else if (type == BuildType.BuildBoss3_down)
				{
					x++;
				}
				else if (type == BuildType.BuildBoss3_left)
				{
					y++;
				}
				else if (type == BuildType.BuildBoss3_right)
				{
					y--;
				}

				MapCell m = mainMap.getMapCellofXY(x, y);
				if (m != null)
				{
					m.setPinkCellAttack(false, type);
				}
			}

			mapcell.setShadown(false);
		}
	}

	/// <summary>
	/// Drops only the cell reference and turns off the dizziness and target effects. Unlike Clear,
	/// it leaves the cell's own registrations in place.
	/// </summary>
	public void MapcellDispose()
	{
		mapcell = null;
		print("清理1" + type);
		setDizziness(false);
		setTargetSpine(false);
	}

	public void Clear()
	{
		// A dead boss-4 ship first removes its red cell marking. mapcellClear must run before
		// mapcell is nulled, because it reads mapcell.
		if (type == BuildType.BuildBoss4ShipDie)
		{
			if (mapcell != null)
			{
				mapcell.setBuildRedCell(false);
			}
		}

		mapcellClear();
		mapcell = null;
		setDizziness(false);
		setTargetSpine(false);
		print("清理" + type);
	}

	//攻击
	public void Attack(PageCallBack callback)
	{
		// Boss2 has its own attack routine, and nothing below applies to it.
		if (type == BuildType.BuildBoss2)
		{
			Boss2Attack(callback);
			return;
		}

		//攻击动画
		string attAni1 = "Eff28_Gun5";
		string attAni0 = "Eff24_Gun1";
		string attAni = attAni0;
		int aniangle = 0;
		MapCell shipmapcell = mainMap.getMainShip().getMapCell();
		ShipBase beattackshipbase = null;
		BuildBase beattackbuildbase = null;
		// Target priority is a buoy first, then the main ship, then a barracks. shipmapcell starts
		// as the main ship's cell, and each chosen target replaces it with the target's cell.
		if (mainMap.getBattleBuildToBuoy(this) != null)
		{
			//攻击浮标
			beattackbuildbase = mainMap.getBattleBuildToBuoy(this);
			shipmapcell = beattackbuildbase.mapcell;
		}
		else if (mainMap.getBattleBuildToShip(this) >= 0)
		{
			//攻击移船
			beattackshipbase = mainMap.getMainShip();
			shipmapcell = beattackshipbase.getMapCell();
		}
		else if (mainMap.getBattleBuildToBuild(this) >= 0)
		{
			//攻击建筑
			beattackbuildbase = mainMap.getBattleBarracks(this);
			shipmapcell = beattackbuildbase.mapcell;
		}

		// Direction codes: 0 means the target is at larger x, 1 at smaller x, 2 at smaller y and 3
		// at larger y. Later checks override earlier ones, so the y offset wins on diagonals:
		// dx=1, dy=-1 gives 2. Same cell (dx=dy=0) stays 0.
		if (shipmapcell.x - mapcell.x >= 1)
		{
			aniangle = 0;
		}

		if (shipmapcell.x - mapcell.x <= -1)
		{
			aniangle = 1;
		}

		if (shipmapcell.y - mapcell.y <= -1)
		{
			aniangle = 2;
		}

		if (shipmapcell.y - mapcell.y >= 1)
		{
			aniangle = 3;
		}

		//判断动画
		if (PirateShipdata.shipid < 2)
		{
			attAni0 = "Eff24_Gun1";
			attAni1 = "Eff28_Gun5";
		}
		else if (PirateShipdata.shipid < 4)
		{
			attAni0 = "Eff25_Gun2";
			attAni1 = "Eff29_Gun6";
		}
		else if (PirateShipdata.shipid < 6)
		{
			attAni0 = "Eff26_Gun3";
			attAni1 = "Eff30_Gun7";
		}
		else
		{
			attAni0 = "Eff27_Gun4";
			attAni1 = "Eff31_Gun8";
		}

		// Directions along x need the building image mirrored (setimgdir(2)), and directions along
		// y need it unmirrored (setimgdir(0)). Each call is made only when the current scale does
		// not already match.
		if (aniangle == 0 || aniangle == 1)
		{
			if (img.transform.localScale.x != -1)
			{
				setimgdir(2);
			}
		}
		else
		{
			if (img.transform.localScale.x == -1)
			{
				setimgdir(0);
			}
		}

		Vector3[] attpos = spineanipos0;
		if (aniangle == 0)
		{
			attpos = spineanipos1;
			attAni = attAni1;
		}
		else if (aniangle == 1)
		{
			attpos = spineanipos0;
			attAni = attAni0;
		}
		else if (aniangle == 2)
		{
			attpos = spineanipos3;
			attAni = attAni0;
		}
		else if (aniangle == 3)
		{
			attpos = spineanipos2;
			attAni = attAni1;
		}

		// The muzzle effect sits at the first offset of the direction's position array. It is
		// mirrored for x directions, and drawn behind the building image for directions 1 and 2,
		// in front otherwise.
		spineani1.transform.localPosition = attpos[0];
		spineani1.refredep();
		//设置方向
		if (aniangle == 0 || aniangle == 1)
		{
			spineani1.transform.localScale = Vector3.right * -1 + Vector3.up + Vector3.forward;
		}
		else
		{
			spineani1.transform.localScale = Vector3.right + Vector3.up + Vector3.forward;
		}

		if (aniangle == 1 || aniangle == 2)
		{
			spineani1.setdep(img.depth - 1);
		}
		else
		{
			spineani1.setdep(img.depth + 1);
		}

		setSpineAni(spineani1, attAni, false, 0);
		// Damage is computed once and captured by the closure. After the gun animation, buildings
		// take it as a non-ship attack and the main ship takes it through BeAttackToPirate. The
		// gunpowder is then deducted right after those hits are started, not after they finish.
		// With zero damage the callback runs at once.
		int gunnum = getGunpowder();
		if (gunnum > 0)
		{
			AttackAni(aniangle, new PageCallBack(() =>
			{
				//攻击浮标
				if (beattackbuildbase != null)
				{
					beattackbuildbase.BeAttack(gunnum, 0,
						new PageCallBack(() =>
						{
							if (callback != null)
							{
								callback.Invoke();
							}
						}), false, false, false, false);
				}
				else if (beattackshipbase != null)
				{
					//攻击移船
					beattackshipbase.BeAttackToPirate(gunnum, this,
						new PageCallBack(() =>
						{
							if (callback != null)
							{
								callback.Invoke();
							}
						}));
				}

				//攻击
				PirateShipdata.removeAndEvent(Materials.gunpowder, gunnum);
			}));
		}
		else
		{
			if (callback != null)
			{
				callback.Invoke();
			}
		}
	}

	/// <summary>
	/// Same aiming and animation rules as Attack, but the target building is given directly and
	/// index is passed to the muzzle animation. There is no Boss2 redirect and no ship target.
	/// </summary>
	public void AttackBuild(BuildBase bebuild, PageCallBack callback, int index)
	{
		//攻击动画
		string attAni1 = "Eff28_Gun5";
		string attAni0 = "Eff24_Gun1";
		string attAni = attAni0;
		int aniangle = 0;
		MapCell shipmapcell = bebuild.mapcell;
		var beattackbuildbase = bebuild;
		if (shipmapcell.x - mapcell.x >= 1)
		{
			aniangle = 0;
		}

		if (shipmapcell.x - mapcell.x <= -1)
		{
			aniangle = 1;
		}

		if (shipmapcell.y - mapcell.y <= -1)
		{
			aniangle = 2;
		}

		if (shipmapcell.y - mapcell.y >= 1)
		{
			aniangle = 3;
		}

		//判断动画
		if (PirateShipdata.shipid < 2)
		{
			attAni0 = "Eff24_Gun1";
			attAni1 = "Eff28_Gun5";
		}
		else if (PirateShipdata.shipid < 4)
		{
			attAni0 = "Eff25_Gun2";
			attAni1 = "Eff29_Gun6";
		}
		else if (PirateShipdata.shipid < 6)
		{
			attAni0 = "Eff26_Gun3";
			attAni1 = "Eff30_Gun7";
		}
		else
		{
			attAni0 = "Eff27_Gun4";
			attAni1 = "Eff31_Gun8";
		}

		if (aniangle == 0 || aniangle == 1)
		{
			if (img.transform.localScale.x != -1)
			{
				setimgdir(2);
			}
		}
		else
		{
			if (img.transform.localScale.x == -1)
			{
				setimgdir(0);
			}
		}

		Vector3[] attpos = spineanipos0;
		if (aniangle == 0)
		{
			attpos = spineanipos1;
			attAni = attAni1;
		}
		else if (aniangle == 1)
		{
			attpos = spineanipos0;
			attAni = attAni0;
		}
		else if (aniangle == 2)
		{
			attpos = spineanipos3;
			attAni = attAni0;
		}
		else if (aniangle == 3)
		{
			attpos = spineanipos2;
			attAni = attAni1;
		}

		spineani1.transform.localPosition = attpos[0];
		spineani1.refredep();
		//设置方向
		if (aniangle == 0 || aniangle == 1)
		{
			spineani1.transform.localScale = Vector3.right * -1 + Vector3.up + Vector3.forward;
		}
		else
		{
			spineani1.transform.localScale = Vector3.right + Vector3.up + Vector3.forward;
		}

		if (aniangle == 1 || aniangle == 2)
		{
			spineani1.setdep(img.depth - 1);
		}
		else
		{
			spineani1.setdep(img.depth + 1);
		}

		setSpineAni(spineani1, attAni, false, index);
		int gunnum = getGunpowder();
		if (gunnum > 0)
		{
			AttackAni(aniangle, new PageCallBack(() =>
			{
				//攻击浮标
				if (beattackbuildbase != null)
				{
					beattackbuildbase.BeAttack(gunnum, 0,
						new PageCallBack(() =>
						{
							if (callback != null)
							{
								callback.Invoke();
							}
						}), false, false, false, false);
				}
			}));
		}
		else
		{
			if (callback != null)
			{
				callback.Invoke();
			}
		}
	}

	/// <summary>
	/// Defers the callback until the end of the current frame.
	/// </summary>
	IEnumerator ani1(PageCallBack callback)
	{
		yield return new WaitForEndOfFrame();
		if (callback != null)
		{
			callback();
		}
	}

	//获取炮弹数
	int getGunpowder()
	{
		// Barracks use the ship's building attack, and every other type uses its own base attack.
		// The hero bonus is a percentage added with truncation. For example, base 20 at 15% gives
		// 20 + (int)3.0 = 23, and base 7 at 15% gives 7 + (int)1.05 = 8.
		int attack = 0;
		if (type == BuildType.BuildBarracks)
		{
			attack = getBuildBaseAttack();
		}
		else
		{
			attack = PirateShipdata.getBaseAttack();
		}

		int heroattup = mainMap.getMainShip().shipData.getHeroAttup();

		attack += (int) (heroattup / 100f * attack);

		return attack;
	}

	public int getBuildBaseAttack() //获取建筑攻击力
	{
		return mainMap.getMainShip().getBuildAtt();
	}

	//被攻击
	public int getBeAttackNum(int attack, bool isshipatt)
	{
		// Boss2 ignores ship attacks (the value becomes 0) unless it is dizzy.
		if (type == BuildType.BuildBoss2 && isDizziness == false && isshipatt == true)
		{
			attack = 0;
		}

		return attack;
	}

	public void BeAttack(int attack, int defatt, PageCallBack callback, bool isshipatt = true, bool isgunzero = false,
		bool iszhaohuo = false, bool isselfzhaohuo = false)
	{
		// att and deatt are filtered values kept for the damage popups, while attack becomes the
		// HP loss. With isgunzero the two are summed first: 5 and 3 give 8. A buoy always loses
		// exactly 1.
		int att = getBeAttackNum(attack, isshipatt);
		int deatt = getBeAttackNum(defatt, isshipatt);
		if (isgunzero)
		{
			attack = getBeAttackNum(attack + defatt, isshipatt);
		}
		else
		{
			attack = getBeAttackNum(attack, isshipatt);
		}

		if (type == BuildType.BuildBuoy)
		{
			att = 1;
			attack = 1;
		}

		// A building already at zero HP takes no damage and plays no animation, and the callback
		// runs immediately.
		if (PirateShipdata.hp <= 0)
		{
			if (callback != null)
			{
				callback.Invoke();
			}

			return;
		}

		// Hitting the Boss2 tail costs the boss four times the damage, so 5 becomes 20. Popups
		// appear on the boss at 0.5 s and 0.8 s.
		if (type == BuildType.BuildBoss2_Tail)
		{
			BuildBase build = mainMap.findBuildOfType(BuildType.BuildBoss2);
			attack = attack * 4;
			build.PirateShipdata.addNum(Materials.hp, -attack, false);

			if (attack > 0)
			{
				GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
				{
					var hpeff = Prefabs.addObj(build.gameObject, Prefabs.HpEffect)
						.GetComponent<HpEffect>();
					hpeff.setLab(attack, img.depth, "Y");
					hpeff.startBossAni(build.attributeobj.transform.localPosition, 0f);
				}), 0.5f));

				if (defatt > 0)
				{
					GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
					{
						var hpeff = Prefabs.addObj(build.gameObject, Prefabs.HpEffect)
							.GetComponent<HpEffect>();
						hpeff.setLab(defatt, img.depth, "Y");
						hpeff.startBossAni(build.attributeobj.transform.localPosition, 0f);
					}), 0.8f));
				}
			}

			mainMap.getGameUI().setBossHpObj();

			// If the boss dies, its hit animation leads into its death logic and then the
			// callback. Otherwise the tail plays its hit, the boss changes phase, and both play
			// the boss hit. Then the tail is removed, and a volcano attack plus setGphaseState run
			// when IsBoss2AttackVolcano allows; otherwise the callback is called directly.
			if (build.PirateShipdata.hp <= 0 && attack > 0)
			{
				refreAttribute();
				build.BeAttackAni(attack, new PageCallBack(() =>
				{
					build.dielogic(new PageCallBack(() =>
					{
						if (callback != null)
						{
							callback.Invoke();
						}
					}));
				}), isshipatt, false);
			}
			else
			{
				BeAttackAni(attack, new PageCallBack(() =>
				{
					refreAttribute();
					//一阶段如果打尾巴就变换为2阶段
					build.setBoss2Type2(false, new PageCallBack(() =>
					{
						build.BossBeattack(attack, null, true);

						BossBeattack(attack, new PageCallBack(() =>
						{
							Boss2TailRemove(new PageCallBack(() =>
							{
								if (build.IsBoss2AttackVolcano())
								{
									//动画掉皮肤
									build.Boss2AttackVolcano(new PageCallBack(() =>
									{
										build.setGphaseState(callback);
									}), false);
								}
								else if (callback != null)
								{
									callback.Invoke();
								}
							}));
						}), true);
					}));
				}), isshipatt, false);
			}
		}
		else if (type == BuildType.BuildBoss3_Head)
		{
			// The Boss3 head leaves the build list before anything else and passes double damage
			// to the boss. Its first popup shows att, the unmultiplied value.
			mainMap.builds.Remove(this);
			BuildBase build = mainMap.findBuildOfType(BuildType.BuildBoss3);
			attack = attack * 2;
			build.PirateShipdata.addNum(Materials.hp, -attack,
				false);

			mainMap.getGameUI().setBossHpObj();
			if (attack > 0)
			{
				GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
				{
					var hpeff = Prefabs.addObj(build.gameObject, Prefabs.HpEffect)
						.GetComponent<HpEffect>();
					hpeff.setLab(att, img.depth, "W");
					hpeff.startBossAni(build.attributeobj.transform.localPosition, 0f);
				}), 0.5f));

				if (defatt > 0)
				{
					GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
					{
						var hpeff = Prefabs.addObj(build.gameObject, Prefabs.HpEffect)
							.GetComponent<HpEffect>();
						hpeff.setLab(defatt, img.depth, "Y");
						hpeff.startBossAni(build.attributeobj.transform.localPosition, 0f);
					}), 0.8f));
				}
			}

			// On a kill the head removes itself during the boss hit animation, before the boss
			// death logic. Otherwise the boss plays its hit and two electric standby steps, then
			// the head is removed and setGphaseState finishes with the callback.
			if (build.PirateShipdata.hp <= 0 && attack > 0)
			{
				refreAttribute();

				build.BeAttackAni(attack, new PageCallBack(() =>
				{
					RemoveSelf();
					build.dielogic(new PageCallBack(() =>
					{
						if (callback != null)
						{
							callback.Invoke();
						}
					}));
				}), isshipatt, false);
			}
			else
			{
				BeAttackAni(attack, new PageCallBack(() =>
				{
					refreAttribute();

					build.Boss3BeattackAni(new PageCallBack(() =>
					{
						build.setBoss3ElectricStandbyBefore(new PageCallBack(() =>
						{
							build.setBoss3ElectricStandby(new PageCallBack(() =>
							{
								RemoveSelf();
								build.setGphaseState(new PageCallBack(() =>
								{
									if (callback != null)
									{
										callback.Invoke();
									}
								}));
							}));
						}));
					}));
				}), isshipatt, false);
			}
		}
		else
		{
			//播放攻击音效
			if (type == BuildType.BuildBattery)
			{
				SoundPlayer.getInstance().playrockfall();
			}

			if (EnumUnit.isBossType(type) == false)
			{
				setHPobjVisilbe(true);
			}
			else
			{
				setHPobjVisilbe(false);
			}

			// A Boss4 that is not dizzy takes no damage and shows no popups. A dizzy one loses
			// dizziness and takes full damage. Both set boss4ismove.
			if (type == BuildType.BuildBoss4)
			{
				if (type == BuildType.BuildBoss4 && isDizziness == false)
				{
					attack = 0;
					att = 0;
					defatt = 0;
					boss4ismove = true;
				}
				else
				{
					setDizziness(false);
					boss4ismove = true;
				}
			}

			PirateShipdata.addNum(Materials.hp, -attack, false);

			// Barracks damage is also mirrored into the main ship's data.
			if (type == BuildType.BuildBarracks)
			{
				mainMap.getMainShip().shipData.buildsubhp(attack);
			}

			// The damage popup waits 0.3 s (0.5 s for Boss2) and the defence popup twice that. A
			// buoy's popup shows hp/maxhp as read when the delay ends, which is after the HP loss
			// above.
			float jisatt = 0.3f;
			if (type == BuildType.BuildBoss2)
			{
				jisatt = 0.5f;
			}

			GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
			{
				if (att > 0)
				{
					HpEffect hpeffobj = Prefabs.addObj(gameObject, Prefabs.HpEffect).GetComponent<HpEffect>();
					if (type == BuildType.BuildBuoy)
					{
						hpeffobj.setLabstr(PirateShipdata.hp + "/" + PirateShipdata.maxhp, img.depth, "W");
					}
					else
					{
						hpeffobj.setLab(-att, img.depth, "W");
					}

					hpeffobj.startAni(attributeobj.transform.localPosition, 0f, 50);
				}
			}), jisatt));

			if (defatt > 0)
			{
				GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
				{
					HpEffect hpeffobj = Prefabs.addObj(gameObject, Prefabs.HpEffect).GetComponent<HpEffect>();
					hpeffobj.setLab(defatt, img.depth, "Y");
					hpeffobj.startBossAni(attributeobj.transform.localPosition, 0f);
				}), jisatt * 2));
			}


			// Non-barracks buildings leave the build list and their cell registration before the
			// death animation starts, so map scans during it no longer find them. A barracks stays
			// listed.
			if (PirateShipdata.hp <= 0 && attack > 0)
			{
				refreAttribute();

				if (type != BuildType.BuildBarracks) //普通建筑
				{
					//从地图中移除掉这个建筑
					mainMap.builds.Remove(this);
					//尝试清除地图中此建筑的缓存信息
					mapcellClear();
				}

				BeAttackAni(attack, new PageCallBack(() =>
				{
					mainMap.getGameUI().setBossHpObj();
					if (gettype() == BuildType.BuildPirate)
					{
						mainMap.getMainShip().addEliminatePirate();
					}

					dielogic(new PageCallBack(() =>
					{
						if (callback != null)
						{
							callback.Invoke();
						}

						mainMap.getGameUI().refrebutton();
					}), isgunzero, isselfzhaohuo);
				}), isshipatt, isgunzero);
			}
			else
			{
				// Boss2 hit for zero starts its boss hit at once with the caller's callback. The
				// plain hit animation follows 0.5 s later with an empty callback.
				if (gettype() == BuildType.BuildBoss2 && attack == 0)
				{
					BossBeattack(attack, new PageCallBack(() =>
					{
						if (callback != null)
						{
							callback.Invoke();
						}
					}), isshipatt, isgunzero);
					GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
					{
						BeAttackAni(attack, new PageCallBack(() => { }), isshipatt, isgunzero);
					}), 0.5f));
				}
				else
				{
					BeAttackAni(attack, new PageCallBack(() =>
					{
						refreAttribute();

						// After a non-fatal hit on a boss, a living Boss2 updates its tail's
						// display and removes the tail, and Boss3 drops its head. A dizzy Boss2
						// hit by the ship then changes phase. Inside BossBeattack's continuation
						// nothing runs when callback is null.
						if (EnumUnit.isBossType(gettype())) //如果当前是BOSS类型
						{
							if (gettype() == BuildType.BuildBoss2 &&
							    !isDie()) //如果是2代，并且没死的时候，尾巴同步血条变化
							{
								var bb = mainMap.findBuildOfType(BuildType.BuildBoss2_Tail);
								if (bb != null)
								{
									bb.BossBeattack(attack, new PageCallBack(() =>
									{
										bb.Boss2TailRemove(null);
									}), true);
								}
							}
							else if (gettype() == BuildType.BuildBoss3)
							{
								var bb = mainMap.findBuildOfType(BuildType.BuildBoss3_Head);
								if (bb != null)
								{
									bb.RemoveSelf();
								}
							}

							BossBeattack(attack, new PageCallBack(() =>
							{
								if (callback != null)
								{
									if (isDizziness == true && isshipatt == true && type == BuildType.BuildBoss2)
									{
										setBoss2Type2(false, new PageCallBack(() =>
										{
											if (IsBoss2AttackVolcano())
											{
												//动画掉皮肤
												Boss2AttackVolcano(new PageCallBack(() =>
												{
													setGphaseState(callback);
												}), false);
											}
											else if (callback != null)
											{
												callback.Invoke();
											}
										}));
									}
									else if (callback != null)
									{
										callback.Invoke();
									}
								}
							}), isshipatt, isgunzero);
						}
						else if (callback != null)
						{
							callback.Invoke();
						}
					}), isshipatt, isgunzero);
				}
			}
		}
	}

	public int distanceToMaocell(MapCell mapCell)
	{
		// Compares absolute coordinate values, so it matches Manhattan distance only when both
		// cells share sign quadrants. For example, (3,-2) against (-1,4) gives |3-1| + |2-4| = 4,
		// not 10.
		var S = Mathf.Abs(mapcell.x);
		var s = Mathf.Abs(mapcell.y);
		var E = Mathf.Abs(mapCell.x);
		var C = Mathf.Abs(mapCell.y);

		var x1 = S - E;
		var y1 = s - C;

		return Mathf.Abs(x1) + Mathf.Abs(y1);
	}

	public int distanceMapcell(MapCell mapCell, MapCell remapcell)
	{
		// Same measure as distanceToMaocell, but between the two given cells rather than from this
		// building.
		var S = Mathf.Abs(remapcell.x);
		var s = Mathf.Abs(remapcell.y);
		var E = Mathf.Abs(mapCell.x);
		var C = Mathf.Abs(mapCell.y);

		var x1 = S - E;
		var y1 = s - C;

		return Mathf.Abs(x1) + Mathf.Abs(y1);
	}

	public bool isDistanceView(MapCell mapcell, int len = 0)
	{
		// View range defaults to 1. It is 4 for combat and tavern types, 3 for lighthouse and sea
		// creatures, and 2 for islands and hazards, plus 1 with a telescope. A nonzero len
		// replaces all of this and gets no telescope bonus. For example, an island with a
		// telescope at distance 3 gives 3 - 3 = 0, so it is visible.
		int ptyno = 1;
		if (len == 0)
		{
			if
			(
				type == BuildType.BuildPirate
				|| type == BuildType.BuildAD
				|| type == BuildType.BuildBattery
				|| type == BuildType.BuildBarracks
				|| type == BuildType.BuildTavern
				|| type == BuildType.BuildBoss4Ship
			)
			{
				ptyno = 4;
			}
			else if
			(
				type == BuildType.BuildLighthouse
				|| type == BuildType.BuildVolcano
				|| type == BuildType.BuildShark
				|| type == BuildType.BuildDolphin
				|| type == BuildType.BuildMermaid
			)
			{
				ptyno = 3;
			}

			if
			(
				type == BuildType.Buildland
				|| type == BuildType.Buildannimal
				|| type == BuildType.BuildRuins
				|| type == BuildType.BuildVortex1
				|| type == BuildType.BuildFishs
				|| type == BuildType.BuildUnknown
				|| type == BuildType.BuildLight
				|| type == BuildType.BuildBottle
				|| type == BuildType.BuildShovel
				|| type == BuildType.BuildShipwrecks
				|| type == BuildType.BuildLifeboat
				|| type == BuildType.BuildCloud
				|| type == BuildType.BuildTornado
			)
			{
				ptyno = 2;
			}

			if (mainMap.getMainShip().isTelescope())
			{
				ptyno++;
			}
		}
		else
		{
			ptyno = len;
		}

		return distanceToMaocell(mapcell) - ptyno <= 0;
	}

	public void setVisibleAni(bool p, PageCallBack callback = null, bool isviewcell = false)
	{
		// Asking for the current state only runs the callback, and no sound or animation plays.
		if (isvisible == p)
		{
			if (callback != null)
			{
				callback.Invoke();
			}

			return;
		}

		playSound(p);
		isvisible = p;
		img.gameObject.SetActive(p);
		// Pirates and boss-4 ships clear their land sprite instead of hiding it. This sends them
		// into the scale-tween branch below.
		if (type == BuildType.BuildPirate || type == BuildType.BuildBoss4Ship)
		{
			imgland.spriteName = "";
		}
		else
		{
			imgland.gameObject.SetActive(p);
		}


		//大宝箱领取形象
		if (EnumUnit.isSpineVisible(type))
		{
			if (p == false)
			{
				setspinefalse(spineimg);
			}
		}
		else
		{
			setspinefalse(spineimg);
		}

		if (EnumUnit.BuildIsViewSpineEff(type))
		{
			spineanieff.gameObject.SetActive(true);
		}

		// Unless isviewcell is set, the building's visible cells switch one after another 0.2 s
		// apart: the third starts at 0.4 s. Volcanoes skip this.
		if (isviewcell == false)
		{
			var cells = getVisibleCells();

			if (type != BuildType.BuildVolcano)
			{
				int i = 0;
				foreach (var v in cells)
				{
					GameMain.instance.StartCoroutine(DelayTimeRun(new PageCallBack(() =>
					{
						v.setImgVisibleAni(p);
					}), 0.2f * i));

					i++;
				}
			}
		}

		// With no land sprite, imgani pops from scale 0 to 1 over 0.25 s with an elastic ease, and
		// the callback fires when the tween completes. Otherwise the callback follows startImgAni.
		// Both paths open the new-building page on reveal, outside guides and while isShowNewBuild
		// is false.
		if (imgland.spriteName == "")
		{
			imgani.gameObject.transform.localScale = new Vector3(0, 0);
			var t = DoTweenUtil.DOScale(imgani.gameObject, 1, 0.25f);
			t.SetEase(Ease.OutElastic);
			t.onComplete += (() =>
			{
				if (callback != null)
				{
					callback.Invoke();
				}
			});
			if (p && !mainMap.isGuide() && !mainMap.isGuide10000() && !mainMap.isShowNewBuild)
			{
				PageNewBuildItem.startNewItemPage(1, type.GetHashCode().ToString(), this);
			}
		}
		else
		{
			startImgAni(new PageCallBack(() =>
			{
				if (callback != null)
				{
					callback.Invoke();
				}
			}));
			if (p && !mainMap.isGuide() && !mainMap.isGuide10000() && !mainMap.isShowNewBuild)
			{
				PageNewBuildItem.startNewItemPage(1, type.GetHashCode().ToString(), this);
			}
		}

		refreAttribute();

		// A revealed, awake volcano shows its day label. It runs the clock effect while not
		// working. The label text is cleared when VolcanoIdleDay equals VolcanoDay.
		if (type == BuildType.BuildVolcano && isvisible == true && isSleepVolcano == false)
		{
			labday.gameObject.SetActive(true);

			if (isWork == false)
			{
				setSpineAni(spineanieff, "Eff21_Clock", true, 0);
			}
			else
			{
				setspinefalse(spineanieff);
			}

			clockAniVolcano();

			if (VolcanoIdleDay - VolcanoDay == 0)
			{
				labday.text = "";
			}
		}
		else
		{
			labday.gameObject.SetActive(false);
		}

		if (p)
		{
			// On reveal, spine-visible types blank both image names, so only their spine shows.
			if (EnumUnit.isSpineVisible(type))
			{
				setImg(new string[] {"", ""});
			}
		}

		// Boss spines follow visibility. Every other type plays "08Shark8_No" on that spine
		// instead.
		if (EnumUnit.isBossType(type))
		{
			bossspineani.gameObject.SetActive(p);
		}
		else
		{
			setSpineAni(bossspineani, "08Shark8_No", false, 0);
		}
	}
}
