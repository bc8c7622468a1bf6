/*
 * Implements building and boss actions on the shared map: a boss 3 electric strike that marks
 * target cells, a boss 4 jump to a vortex cell, ship repair paid from the building's timber, a
 * summoned fire state, a spindrift wave effect and resource pop-ups. Each routine reaches the map
 * through mainMap and the main ship through mainMap.getMainShip(), then changes cells, ship data
 * or this object's spine effects. Timed steps run as DelayTimeRun coroutines, so callbacks passed
 * in fire after the animation delays rather than on return. The fire state is set by setzhaohuo or
 * restored by setzhaohuodata, and the stored fireatt is what later fire hits use.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 建筑基类 载着所有建筑的公用方法
/// </summary>
public partial class BuildBase : BaseObject
{
    /// <summary>
    /// boss3隔一个攻击
    /// </summary>
    /// <param name="callback"></param>

    public void Boss3NearAttackElectricArea(PageCallBack callback)
    {
        // The callback is scheduled about 0.5 seconds later on GameMain.instance, while the cell
        // marking below runs at once. A coroutine on GameMain keeps running even if this
        // building's GameObject is later deactivated.
        GameMain.instance.StartCoroutine(DelayTimeRun(
            () =>
        {
            if (callback != null)
            {
                callback();
            }
        }, 0.5f));

        // The reach grows with the boss phase: phase 0 gives 2 cells and phase 1 gives 3.
        int range = 2 + bossgphase;

        // FindMapCellsAttack returns an array of cell lists, and only the list at index imgdir is
        // marked; the other lists are left untouched.
        List<MapCell>[] lists = mainMap.FindMapCellsAttack(mapcell, range, false);

        for (int j = 0; j < lists.Length; j++)
        {
            if (j == imgdir)
            {
                List<MapCell> item = lists[j];
                for (int k = 0; k < item.Count; k++)
                {
                    MapCell cell = item[k];
                    cell.setPinkBossTarget(true);
                }
            }
        }

        // Each of these lines runs from the cell next to the boss out to the map edge, nearest
        // first, which is why later code can take the first range entries as the cells closest to
        // the boss. Lower y is collected as down and higher y as up.
        List<MapCell> leftList = new List<MapCell>();
        List<MapCell> rightList = new List<MapCell>();
        List<MapCell> upList = new List<MapCell>();
        List<MapCell> downList = new List<MapCell>();

        int x = mapcell.x;
        int y = mapcell.y;

        for (int i = x - 1; i >= 0; i--)
        {

            MapCell cell = mainMap.getMapCellofXY(i, y);

            leftList.Add(cell);
        }

        for (int i = x + 1; i < MainMap.MAP_SIZE; i++)
        {
            MapCell cell = mainMap.getMapCellofXY(i, y);

            rightList.Add(cell);
        }


        for (int i = y - 1; i >= 0; i--)
        {

            MapCell cell = mainMap.getMapCellofXY(x, i);

            downList.Add(cell);
        }

        for (int i = y + 1; i < MainMap.MAP_SIZE; i++)
        {

            MapCell cell = mainMap.getMapCellofXY(x, i);

            upList.Add(cell);
        }

        // Phase 0 marks, for each of the first range cells in the facing line, the two cells
        // beside it across the line. For example, facing left (imgdir 0) from (5,5) with range 2,
        // the line cells (4,5) and (3,5) mark (4,6), (4,4), (3,6) and (3,4).
        if (bossgphase == 0)
        {
            MapCell targetCell = mainMap.getMainShip().mapcell;

            // imgdir 0 selects left, 1 right, 2 up and 3 down; any other value falls back to the
            // left line.
            List<MapCell> list = leftList;
            if (imgdir == 0)
            {
                list = leftList;
            }
            else if (imgdir == 1)
            {
                list = rightList;
            }
            else if (imgdir == 2)
            {
                list = upList;
            }
            else if (imgdir == 3)
            {
                list = downList;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (i < range)
                {
                    int targetx = list[i].x;

                    int targety = list[i].y;

                    if (imgdir == 0 || imgdir == 1)
                    {
                        mainMap.getMapCellofXY(targetx, targety + 1).setPinkBossTarget(true);
                        mainMap.getMapCellofXY(targetx, targety - 1).setPinkBossTarget(true);
                    }
                    else if (imgdir == 2 || imgdir == 3)
                    {
                        mainMap.getMapCellofXY(targetx + 1, targety).setPinkBossTarget(true);
                        mainMap.getMapCellofXY(targetx - 1, targety).setPinkBossTarget(true);
                    }
                }
            }
        }
        else
        {
            //根据以ElectricNearAttackTimes为随机数 规律固定 进行左右前三条固定机制
            int RandomNum = ElectricNearAttackTimes % 4 + 5;
            //分别代表的是 向后偏移1 向前偏移1 竖斜向左右 横斜向左右
            MapCell targetCell = mainMap.getMainShip().mapcell;

            List<MapCell> list = leftList;
            if (imgdir == 0)
            {
                list = leftList;
            }
            else if (imgdir == 1)
            {
                list = rightList;
            }
            else if (imgdir == 2)
            {
                list = upList;
            }
            else if (imgdir == 3)
            {
                list = downList;
            }

            // RandomNum is ElectricNearAttackTimes % 4 + 5, so a non-negative counter cycles it
            // through 5 to 8; a counter of 6 gives 6 % 4 + 5 = 7. Values 5 and 7 shift the whole
            // facing line one cell to the side, running to the map edge rather than stopping at
            // range.
            if (RandomNum == 5 || RandomNum == 7)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    int j = i;
                    MapCell cell = list[j];
                    int targetx = cell.x;

                    int targety = cell.y;

                    // The side for 5 depends on facing: facing left it adds 1 to y, facing right
                    // it subtracts 1 from y, facing up it adds 1 to x, and facing down it
                    // subtracts 1 from x. Value 7 uses the opposite side in each case.
                    if (imgdir == 0)
                    {
                        if (RandomNum == 5)
                        {
                            targety = targety + 1;
                        }
                        else if (RandomNum == 7)
                        {
                            targety = targety - 1;
                        }
                    }
                    else if (imgdir == 1)
                    {
                        if (RandomNum == 5)
                        {
                            targety = targety - 1;
                        }
                        else if (RandomNum == 7)
                        {
                            targety = targety + 1;
                        }
                    }
                    else if (imgdir == 2)
                    {
                        if (RandomNum == 5)
                        {
                            targetx = targetx + 1;
                        }
                        else if (RandomNum == 7)
                        {
                            targetx = targetx - 1;
                        }
                    }
                    else if (imgdir == 3)
                    {
                        if (RandomNum == 5)
                        {
                            targetx = targetx - 1;
                        }
                        else if (RandomNum == 7)
                        {
                            targetx = targetx + 1;
                        }
                    }

                    // Only the shifted cell is marked; the cell on the line itself is not.
                    MapCell targetMapCell = mainMap.getMapCellofXY(targetx, targety);

                    targetMapCell.setPinkBossTarget(true);
                }

            }
            else if (RandomNum == 6 || RandomNum == 8)
            {
                // Values 6 and 8 zigzag: entries at even positions shift to one side and those at
                // odd positions to the other, and 8 swaps the sides used by 6. Facing left with 6,
                // the first cell is marked at y+1, the second at y-1, and the third at y+1 again.
                for (int i = 0; i < list.Count; i++)
                {
                    int j = i;
                    MapCell cell = list[i];

                    int number = j % 2;

                    int targetx = cell.x;

                    int targety = cell.y;

                    if (imgdir == 0)
                    {
                        if ((RandomNum == 6 && number == 0) || (RandomNum == 8 && number == 1))
                        {
                            targety = targety + 1;
                        }
                        else if ((RandomNum == 6 && number == 1) || (RandomNum == 8 && number == 0))
                        {
                            targety = targety - 1;
                        }
                    }
                    else if (imgdir == 1)
                    {
                        if ((RandomNum == 6 && number == 0) || (RandomNum == 8 && number == 1))
                        {
                            targety = targety - 1;
                        }
                        else if ((RandomNum == 6 && number == 1) || (RandomNum == 8 && number == 0))
                        {
                            targety = targety + 1;
                        }
                    }
                    else if (imgdir == 2)
                    {
                        if ((RandomNum == 6 && number == 0) || (RandomNum == 8 && number == 1))
                        {
                            targetx = targetx + 1;
                        }
                        else if ((RandomNum == 6 && number == 1) || (RandomNum == 8 && number == 0))
                        {
                            targetx = targetx - 1;
                        }
                    }
                    else if (imgdir == 3)
                    {
                        if ((RandomNum == 6 && number == 0) || (RandomNum == 8 && number == 1))
                        {
                            targetx = targetx - 1;
                        }
                        else if ((RandomNum == 6 && number == 1) || (RandomNum == 8 && number == 0))
                        {
                            targetx = targetx + 1;
                        }
                    }
                    MapCell targetMapCell = mainMap.getMapCellofXY(targetx, targety);
                    targetMapCell.setPinkBossTarget(true);
                }
            }
        }
    }

    /// <summary>
    /// 回城重设理智保护
    /// </summary>

    public void resetParalysisDay()
    {
        shiParalysisDay = 0;
    }
    /// <summary>
    /// BOSS4 随机移动
    /// </summary>
    void Boss4RandomMove(PageCallBack callback, bool ismovecamera = true)
    {
        // This local imgdir is read from the main ship's direction at call time. It hides the
        // field of the same name used by Boss3NearAttackElectricArea and is passed to setBossState
        // after the move.
        int imgdir = mainMap.getMainShip().shipdir;
        // Without camera movement, animation 12 plays, the teleport follows after 2 seconds, then
        // animation 14, and the callback about 1 second later. These coroutines run on this
        // component, so deactivating its GameObject stops them and the callback does not fire.
        if (!ismovecamera)
        {
            string spinename = getboss4spinename(12, bossattdir);
            setSpineAni(bossspineani, spinename, false);
            StartCoroutine(DelayTimeRun(
             () =>
             {
                 MapCell randomMapCell = null;
                 randomMapCell = getRandomMapCellofVortex();
                 // With no vortex cell the boss stays where it is.
                 if (randomMapCell != null)
                 {
                     setMapCell(randomMapCell, () => { });
                     transform.localPosition = randomMapCell.transform.localPosition;
                 }
                 setBossState(0, imgdir, () =>
                 {
                 });
                 string spinename1 = getboss4spinename(14, bossattdir);
                 setSpineAni(bossspineani, spinename1, false);
                 bossspineani.transform.localScale = Vector3.one;

                 StartCoroutine(DelayTimeRun(
                        () =>
                        {
                            if (callback != null)
                            {
                                callback();
                            }

                        }, 1f));
             }, 2f));
            return;
        }
        // With camera movement the teleport waits 2.6 seconds. The spine is then scaled to zero,
        // hiding the boss while refreMapLocalAni runs for the new position. Its completion
        // callback shows the boss again with animation 14 and calls back after another 0.5
        // seconds.
        string spinename2 = getboss4spinename(12, bossattdir);
        setSpineAni(bossspineani, spinename2, false);

        StartCoroutine(DelayTimeRun(
         () =>
         {
             MapCell randomMapCell = null;
             randomMapCell = getRandomMapCellofVortex();
             // As in the other branch, with no vortex cell the boss keeps its place, but
             // setBossState and the animations still run.
             if (randomMapCell != null)
             {
                 setMapCell(randomMapCell, () => { });
                 transform.localPosition = randomMapCell.transform.localPosition;
             }
             setBossState(0, imgdir, () =>
             {
             });
             bossspineani.transform.localScale = Vector3.zero;
             mainMap.refreMapLocalAni(transform.localPosition, () =>
             {
                 string spinename1 = getboss4spinename(14, bossattdir);
                 setSpineAni(bossspineani, spinename1, false);
                 bossspineani.transform.localScale = Vector3.one;

                 StartCoroutine(DelayTimeRun(
                    () =>
                    {
                        if (callback != null)
                        {
                            callback();
                        }

                    }, 0.5f));

             }, 0.5f);
         }, 2.6f));
    }
    public void setObjVisible(bool istrue)
    {
        gameObject.SetActive(istrue);
    }

    /// <summary>
    /// Returns the timber held in materialsBean, or 0 when the building has no materials object.
    /// </summary>
    public int isHaveTimer()
    {
        if (materialsBean == null)
        {
            return 0;
        }
        return materialsBean.timber;
    }

    /// <summary>
    /// 进行维修
    /// </summary>
    public int RepairShip(int value = -1, bool isaddmaxhp = true, bool isclear = true)
    {
        int subtimer = 0;
        print("维修");
        ShipBase ship = mainMap.getMainShip();
        // subhp is the ship's missing hp; a value above 0 leads to healing, and 0 or less leads to
        // raising max hp.
        int subhp = ship.shipData.getshipmaxhp() - ship.shipData.hp;
        int trueTimer = materialsBean.timber;
        int herohp = mainMap.getMainShip().shipData.getHeroAddMaxHp();
        // A positive hero bonus makes floaters worth less and wreckage worth more, with a floor of
        // 1. With 5 timber and a bonus of 2, a floater gives 5/2 = 2 (truncated) and wreckage
        // gives 10.
        if (herohp > 0)
        {
            if (type == BuildType.BuildFloater)
            {
                trueTimer = (int)((float)trueTimer / herohp);
                if (trueTimer <= 0)
                {
                    trueTimer = 1;
                }
            }
            else if (type == BuildType.BuildWreckage)
            {
                trueTimer = (int)((float)trueTimer * herohp);
                if (trueTimer <= 0)
                {
                    trueTimer = 1;
                }
            }
        }

        // A positive value replaces the computed amount entirely, hero adjustment included; the
        // default of -1 keeps the computed amount.
        if (value > 0)
        {
            trueTimer = value;
        }

        int realaddhp = 0;
        bool ismaxhpadd = false;
        // Healing is capped at the missing hp before the captain bonus is applied. The bonus
        // multiplies the capped amount and is truncated, so 4 hp with a level factor of 0.5
        // becomes 4 + 2 = 6.
        if (subhp > 0)
        {
            if (trueTimer > subhp)
            {
                realaddhp = subhp;
            }
            else
            {
                realaddhp = trueTimer;
            }
            if (ship.shipData.isCaptainRepair())
            {
                print("木头的数量：" + trueTimer);
                realaddhp = realaddhp + (int)(realaddhp * ship.shipData.getCaptaionRepairLv());
            }

            ship.shipData.addNum(Materials.hp, realaddhp, false);
            ismaxhpadd = false;
            ship.spineRepairHpEff();
        }
        else
        {
            // At full hp the repair raises max hp by exactly 1 instead, whatever the timber. With
            // isaddmaxhp false nothing is added and realaddhp stays 0.
            if (isaddmaxhp)
            {
                ship.shipData.addMaxHp(1);
                realaddhp = 1;
                ismaxhpadd = true;
            }
        }
        // The hp effect is shown on every path, including when the amount is zero.
        ship.addsubHpeffect(realaddhp, ismaxhpadd);

        // The floater is removed even when nothing was healed.
        if (type == BuildType.BuildFloater)
        {
            //如果建筑是漂流瓶的话 则漂流瓶消失
            RemoveSelf();
        }
        else
        {
            // isclear spends all timber regardless of how much hp it bought. Barracks are kept
            // even when their materials are empty.
            if (isclear)
            {
                //小船消耗掉自身城市的木材
                materialsBean.timber = 0;
                if (materialsBean.isNull() && type != BuildType.BuildBarracks)
                {
                    RemoveSelf();
                }
            }
            else
            {
                //小船消耗指定的木材数量
                materialsBean.timber = materialsBean.timber - realaddhp;
                // When not clearing, the hp actually granted (captain bonus or the single max hp
                // included) is taken from the timber, clamped at 0, and returned. Every other path
                // returns 0.
                if (materialsBean.timber <= 0)
                {
                    materialsBean.timber = 0;
                }
                subtimer = realaddhp;
            }
        }


        // The UI is refreshed here so its buttons and attributes show the new hp and timber.
        mainMap.getGameUI().refrebutton();
        mainMap.getGameUI().refreAttribute();

        return subtimer;
    }

    public int getbuildlv()
    {
        // Barracks report the main ship's building image level; other buildings report its
        // building level.
        if (type == BuildType.BuildBarracks)
        {
            return mainMap.getMainShip().getBuildImgLv();
        }
        return mainMap.getMainShip().getBuildlv();
    }

    public void setzhaohuo(bool iszhaohuo, int firecount, int zhaohuoatt)
    {
        this.zhaohuocount = firecount;
        this.iszhaohuo = iszhaohuo;
        if (iszhaohuo)
        {
            // The total fire attack is split over the number of uses and rounded up, so 10 over 3
            // uses gives ceil(3.33) = 4 per hit. With firecount 0, fireatt keeps whatever value it
            // had before.
            if (zhaohuocount > 0)
            {
                fireatt = Mathf.CeilToInt((float)zhaohuoatt / zhaohuocount);
            }

            // Only a negative value is raised to 1; zero stays zero.
            if (fireatt < 0)
            {
                fireatt = 1;
            }

            // Fire1 plays once as the ignition. After 0.7 seconds the effect object is enabled and
            // Fire2 loops. This timer runs on this component, whereas setzhaohuodata's runs on
            // GameMain.instance.
            SpineManage.setAni(spineanieff, "Eff97_Fire1", false, 10);

            StartCoroutine(DelayTimeRun(
                                                      () =>
                                                      {
                                                          spineanieff.gameObject.SetActive(true);
                                                          SpineManage.setAni(spineanieff, "Eff97_Fire2", true, 10);
                                                      }, .7F));
            // The hit counter restarts at 0 whenever the fire state is set or cleared here.
            zhaohuonum = 0;
        }
        else
        {
            setSpineAni(spineanieff, "Eff04_No", false, 10);
            setspinefalse(spineanieff);
            zhaohuonum = 0;
        }
    }

    /// <summary>
    /// 召唤火焰攻击 指定攻击数值 用于放浪岛建筑使用
    /// </summary>
    /// <param name="fireAtt"></param>
    public void fireAtt(int fireAtt)
    {
        spineanieff.gameObject.SetActive(true);
        // The given value goes straight to BeAttack, and Fire1 is replayed on the effect after the
        // hit.
        BeAttack(fireAtt, 0, () =>
       {
           SpineManage.setAni(spineanieff, "Eff97_Fire1", false, 10);
       });
    }

    /// <summary>
    /// 建筑召唤火焰 传指定数据（直接传 火焰打击次数 火焰数值 火焰使用次数）存档读档使用
    /// </summary>
    public void setzhaohuodata(bool iszhaohuo, int zhaohuonum, int firecount, int fireatt)
    {
        // Values are stored as saved, so fireatt is not recomputed from the use count as in
        // setzhaohuo.
        this.zhaohuocount = firecount;
        this.iszhaohuo = iszhaohuo;
        this.fireatt = fireatt;
        this.zhaohuonum = zhaohuonum;
        if (iszhaohuo)
        {

            SpineManage.setAni(spineanieff, "Eff97_Fire1", false, 10);
            GameMain.instance.StartCoroutine(DelayTimeRun(
                                                      () =>
                                                      {
                                                          spineanieff.gameObject.SetActive(true);
                                                          SpineManage.setAni(spineanieff, "Eff97_Fire2", true, 10);
                                                      }, .7F));
        }
        else
        {
            // Turning fire off here plays the empty effect but does not call setspinefalse, as
            // setzhaohuo does.
            setSpineAni(spineanieff, "Eff04_No", false, 10);
            this.zhaohuonum = 0;
        }
    }
    void zhaohuoattlogic()
    {
        // Applies one hit of the stored per-use fireatt with an empty completion callback; the
        // trailing flags are passed to BeAttack as given.
        BeAttack(fireatt, 0, () =>
        {

        }, false, false, false, true);
    }


    public void setbuildmaxhp(int maxhp)
    {
        // The value is stored as given; the current hp is not adjusted to match.
        PirateShipdata.maxhp = maxhp;
    }

    public void setbuildhp(int hp)
    {
        PirateShipdata.hp = hp;
    }

    /// <summary>
    /// 开启漩涡浪空的动画效果
    /// </summary>
    public void startBuildWaveAni(int movedir, bool istrue)
    {
        // movedir values 0 to 3 pick spindrift variants 1_1 to 1_4 in order; any other direction
        // keeps the 1_2 default.
        string aniname = "Eff85_Spindrift1_2";

        if (movedir == 1)
        {
            aniname = "Eff85_Spindrift1_2";
        }
        else if (movedir == 0)
        {
            aniname = "Eff85_Spindrift1_1";
        }
        else if (movedir == 3)
        {
            aniname = "Eff85_Spindrift1_4";
        }
        else if (movedir == 2)
        {
            aniname = "Eff85_Spindrift1_3";
        }

        // The effect object is enabled on both paths, so turning the wave off plays the empty
        // animation rather than hiding the object.
        spineanieff.gameObject.SetActive(true);

        if (!istrue)
        {
            SpineManage.setAni(spineanieff, "Eff04_No", false, 12);
        }
        else
        {
            SpineManage.setAni(spineanieff, aniname, true, 12);
        }
    }

    public void additemani(List<int> lists)
    {
        // Nothing is shown for buildings that are not visible.
        if (!isvisible)
        {
            return;
        }
        // pos is read once from labday, so every pop-up starts at that spot even if labday moves
        // during the delays.
        Vector3 pos = labday.transform.localPosition;
        int k = 0;
        // Index 0 is food, 1 water, 2 gun and 3 timber; other indexes get only the label. Zero or
        // negative amounts are skipped, and k counts only the shown entries, so pop-ups appear 0.5
        // seconds apart without gaps: [3, 0, 2] shows food at once and gun after 0.5 seconds.
        for (int i = 0; i < lists.Count; i++)
        {
            // ii and amount are copied on each pass because a for loop shares one i across passes;
            // without the copies every delayed closure would see the final value.
            int ii = i;
            int amount = lists[ii];
            if (amount > 0)
            {
                GameMain.instance.StartCoroutine(DelayTimeRun(
              () =>
              {
                  HpEffect heobj = Prefabs.addObj(gameObject, Prefabs.HpEffect).GetComponent<HpEffect>();
                  // The label is drawn one depth above the building image so it appears in front
                  // of it.
                  heobj.setLab(amount, img.depth + 1, "W");
                  if (ii == 0)
                  {
                      heobj.setFoodImg(amount);
                  }
                  else if (ii == 1)
                  {
                      heobj.setWaterImg(amount);
                  }
                  else if (ii == 2)
                  {
                      heobj.setGunImg(amount);
                  }
                  else if (ii == 3)
                  {
                      heobj.setTimerImg(amount);
                  }
                  heobj.transform.localPosition = pos;
                  heobj.startAni(pos, 0.5f);
              }, 0.5f * k));
                k++;
            }
        }
    }
}
