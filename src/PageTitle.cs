/*
 * Shows a page's top bar: gold or cups, the energy count with a countdown to the next unit, and
 * the player name. Awake caches the child widgets. Start subscribes to EventUtil change events so
 * the labels follow stored values, and Update calls logictime every frame to advance the countdown
 * and refresh the energy label every 30th frame. The owning page calls initData with itself and
 * setdep to place this panel above its own. Effani and TiliMoveTo animate icons between a given
 * point and the bar, then call back; Effani records spawned icons in listcatchs so that initData
 * can destroy leftovers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 页面上面的钱，梯，等级
/// </summary>
public class PageTitle : BaseObject
{
    UILabel labgold;
    //能量
    GameObject energyobj;
    UILabel labtime;

    UIPanel uipanel;
    UISprite imgmonty;

    PageBase pagebase;
    //增加能量
    UIButton btnAddEntergy;

    //昵称
    GameObject nameobj;
    UILabel labname;

    /// <summary>
    /// EnergyItem objects that initData and refreenergy destroy and clear.
    /// </summary>
    List<EnergyItem> listse = new List<EnergyItem>();
    UILabel labenergy;
    GameObject page;
    UISprite topbg;

    //金币
    GameObject moneyobj;
    GameObject cupobj;
    UILabel labcup;

    UIButton btnedit;

    /// <summary>
    /// logictime refreshes the energy label whenever frames is a multiple of count, which is every
    /// 30th Update at this value.
    /// </summary>
    int count = 30;
    int frames = 0;

    /// <summary>
    /// Icons spawned by Effani; initData destroys any still present.
    /// </summary>
    private List<ImgPrefabs> listcatchs = new List<ImgPrefabs>();

    private void  Awake()
    {
        moneyobj = transform.Find("page/moneyobj").gameObject;
        moneyobj = transform.Find("page/moneyobj").gameObject;
        labgold = transform.Find("page/moneyobj/labmoney").GetComponent<UILabel>();
        imgmonty = transform.Find("page/moneyobj/imgmonty").GetComponent<UISprite>();

        labtime = transform.Find("page/labtime").GetComponent<UILabel>();
        energyobj = transform.Find("page/energyobj").gameObject;
        btnAddEntergy = transform.Find("page/btnAddEntergy").GetComponent<UIButton>();

        nameobj = transform.Find("page/nameobj").gameObject;
        uipanel = GetComponent<UIPanel>();
        labname = nameobj.transform.Find("labname").GetComponent<UILabel>();

        labenergy = energyobj.transform.Find("labenergy").GetComponent<UILabel>();

        page = transform.Find("page").gameObject;

        topbg = transform.Find("page/titlebg").GetComponent<UISprite>();

        cupobj = transform.Find("page/cupobj").gameObject;
        labcup = cupobj.transform.Find("labcup").GetComponent<UILabel>();

        btnedit = transform.Find("page/btnedit").GetComponent<UIButton>();

        // The background is 135 tall, extended by AdaptiveScreen.frigePixel when that is positive:
        // 40 gives 175.
        if (AdaptiveScreen.frigePixel > 0)
        {
            topbg.height = 135 + AdaptiveScreen.frigePixel;
        }
        else
        {
            topbg.height = 135;
        }
    }

    /// <summary>
    /// 
    /// Energy;//能量
    //Money//金钱
    //Cup//奖杯
    /// </summary>
    void Start()
    {

        // These handlers refresh the labels from the stored values whenever gold, cups, energy or
        // the name change.
        EventUtil.Instance.ChangeGoldEvent += () =>
        {
            labgold.setNumAni(LocalDataPrefs.getGlod(), "W");
        };
        EventUtil.Instance.ChangeHeroGoldEvent += () =>
        {
            labcup.setNumAni(LocalDataPrefs.getHeroCup(), "W");
        };

        EventUtil.Instance.ChangeEnergyEvent += () =>
            {
                refreenergy();
            };
        //昵称修改
        EventUtil.Instance.ChangeNameEvent += () =>
        {
            refrename();
        };

        //增加能量按钮
        UIEventListener.Get(btnAddEntergy.gameObject).onClick += (p) =>
        {
            if (LocalDataPrefs.gameData.getEnergy() <= 0)
            {
            }
        };

        // Anchors the bar and its parts by AdaptiveType; only the page itself passes
        // AdaptiveScreen.isFringeScreen.
        AdaptiveUI.adjustAdapter(page, AdaptiveType.TYPE_TOP, null, AdaptiveScreen.isFringeScreen);
        AdaptiveUI.adjustAdapter(topbg.gameObject, AdaptiveType.TYPE_IMG_WIDTH, null, false);
        AdaptiveUI.adjustAdapter(moneyobj, AdaptiveType.TYPE_RIGHT, null, false);
        AdaptiveUI.adjustAdapter(energyobj, AdaptiveType.TYPE_LEFT, null, false);
        AdaptiveUI.adjustAdapter(labtime.gameObject, AdaptiveType.TYPE_LEFT, null, false);
        // The edit button opens PageNewName through PageManage and starts its animation.
        UIEventListener.Get(btnedit.gameObject).onClick += (p) => {
            var name = PageManage.startPage(Prefabs.PageNewName).GetComponent<PageNewName>();
            name.startani();
        };
    }
    void Update()
    {
        // Runs every frame, so the countdown text stays current while the bar is shown.
        logictime();
    }

    /// <summary>
    /// Called by the page that owns this bar, for example from PageTaskLists.ShowInit, each time
    /// that page is shown.
    /// </summary>
    public void initData(PageBase pagebase)
    {
        // Icons and energy items left from an earlier show are destroyed before the labels are
        // refilled.
        for (int i = 0; i < listcatchs.Count; i++)
        {
            listcatchs[i].DestroyEx();
        }
        listcatchs.Clear();
        for (int i = 0; i < listse.Count; i++)
        {
            listse[i].DestroyEx();
        }
        listse.Clear();
        this.pagebase = pagebase;
        // Runs logictime once now, so VIP visibility and the timer are right before the first
        // Update.
        logictime();
        labgold.setText(LocalDataPrefs.getGlod().ToString(), "W");
        //清空再加
        float energyvalue = LocalDataPrefs.gameData.getEnergy();
        int maxenergy = LevelData.getMaxEnergy();
        if(energyvalue > LevelData.getMaxEnergy())
        {
            maxenergy = (int)energyvalue;
        }
        // The label shows the whole part of energy over the maximum: 7.6 with a maximum of 30
        // reads 7/30.
        labenergy.setText(Mathf.FloorToInt(energyvalue) + "/" + LevelData.getMaxEnergy(),"W");

        if (LocalDataPrefs.gameData.getEnergy() >= LevelData.getMaxEnergy())
        {
            labtime.text = string.Empty;
        }
        else
        {
            // When no end time is set yet, the energy deficit times the time per unit is passed to
            // setendtime.
            if (LocalDataPrefs.gameData.endtime <= 0)
            {
                float d = (LevelData.getMaxEnergy() - LocalDataPrefs.gameData.getEnergy());
                long needtime = long.Parse(d.ToString()) * LevelData.getAddEnergyTime();
                LocalDataPrefs.gameData.setendtime(needtime);
            }
            long laxtime = LocalDataPrefs.gameData.endtime - Tool.currentTimeMillsHttp();
            // The remaining time modulo one unit's time is the wait for the next single unit:
            // 250000 left at 120000 per unit shows 10000.
            labtime.setText(Tool.mmToTimeMMSS((int)(laxtime % LevelData.getAddEnergyTime())),"W");

        }
        // The name is shown only when a user record exists; refrename instead tests the stored
        // name for emptiness.
        if (LocalDataPrefs.getUser() == null)
        {
            nameobj.gameObject.SetActive(false);
        }
        else
        {
            nameobj.gameObject.SetActive(true);
            labname.text = LocalDataPrefs.getName();
        }
        setgold(LocalDataPrefs.getGlod());
    }
    public void refrename()
    {
        if(LocalDataPrefs.getName() == string.Empty)
        {
            //没有显示
            nameobj.gameObject.SetActive(false);
        }
        else
        {
            nameobj.gameObject.SetActive(true);
            labname.text = LocalDataPrefs.getName();
        }
    }
    /// <summary>
    /// Also runs on ChangeEnergyEvent and every 30th frame from logictime.
    /// </summary>
    public void refreenergy()
    {
        for (int i = 0; i < listse.Count; i++)
        {
            listse[i].DestroyEx();
        }
        listse.Clear();
        float energyvalue = LocalDataPrefs.gameData.getEnergy();
        int maxenergy = LevelData.getMaxEnergy();
        //清空再加
        if (energyvalue > LevelData.getMaxEnergy())
        {
            maxenergy = (int)energyvalue;
        }
        labenergy.setText(Mathf.FloorToInt(energyvalue) + "/" + LevelData.getMaxEnergy(), "W");
    }
    void logictime()
    {
        // For VIP players the timer and energy bar are hidden and the method returns before it
        // touches the label text.
        if (LocalDataPrefs.gameData.isvip)
        {
            labtime.gameObject.SetActive(false);
            energyobj.gameObject.SetActive(false);
            return;
        }
        //logic_energy
        if (LocalDataPrefs.gameData.getEnergy() < LevelData.getMaxEnergy())
        {
            // Only below the maximum is there a countdown: the time until endtime on the HTTP
            // clock, cut to int, shown modulo one unit as in initData; at or above the maximum the
            // label is blanked.
            int time = (int)(LocalDataPrefs.gameData.endtime - Tool.currentTimeMillsHttp());

            long donedTime = LevelData.getAddEnergyTime();

            float addEnergy = (float)time / (float)donedTime;
            //假如
            float totalEnergy = LevelData.getMaxEnergy() - LocalDataPrefs.gameData.getEnergy();
            float lastEnergy = totalEnergy - addEnergy;
            if (lastEnergy > 1)
            {
                int ag = (int)lastEnergy;
                int cag = LevelData.getMaxEnergy() - LocalDataPrefs.gameData.Energy.getIntValue();
                if (ag > cag)
                {
                    ag = cag;
                }
            }

            frames++;

            if (frames % count == 0)
            {
                refreenergy();
            }
            labtime.setText(Tool.mmToTimeMMSS((int)(time % donedTime)),"W");
        }
        else
        {
            labtime.text = string.Empty;
        }
    }

    /// <summary>
    ///  0,金币 1.能量 3,6.奖杯
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pos"></param>
    public void Effani(int type, int goldnum, Vector3 pos, PageCallBack callback)
    {
        // With nothing to show, the callback runs at once and no icons are created.
        if (goldnum <= 0)
        {
            if (callback != null)
                callback();
            return;
        }

        //移动位置
        int count = 0;//所有数量
        int moved = 0;//移动次数
        Vector3 movetopos = imgmonty.transform.localPosition;
        // Types 0, 3 and 6 fly to the money icon and play the coin sound, type 1 flies to the
        // energy label, and any other type keeps the money icon as its target.
        if (type == 0 || type == 3 || type == 6)
        {
            movetopos = imgmonty.transform.localPosition;
            SoundPlayer.getInstance().playmoney_1();
        }
        else if (type == 1)
        {
            movetopos = labenergy.transform.localPosition;
        }
        
        // InverseTransformVector applies this transform's rotation and scale, but not its
        // position, to pos.
        Vector3 startpos = transform.InverseTransformVector(pos);

        List<ImgPrefabs> listimg = new List<ImgPrefabs>();
        float time = 0.8f;
        // Below 10, types 0 and 6 spawn 12 icons and every other type spawns 1.
        if(goldnum < 10)
        {
            int countnum = 1;
            if(type == 0 || type == 6){
                countnum = 12;
            }
            for (int i = 0; i < countnum; i++)
            {
                int curi = i;
                count++;
                ImgPrefabs tmp = Prefabs.addObj(gameObject, Prefabs.Imgprefabs).GetComponent<ImgPrefabs>();
                listcatchs.Add(tmp);
                if (type == 0)
                {
                    tmp.setimg("money");
                    
                }
                else if (type == 3 || type == 6)
                {
                    tmp.setimg("cup");
                }
                else
                {
                    tmp.setimg("Energy");
                }
                tmp.img.refreImgSize();
                //添加一个x范围的随机数
                tmp.transform.localPosition = startpos;
                // Each icon bursts to a random point up to 150 from startpos, then is pushed 30
                // further from zero on each axis: a raw x of 40 becomes 70, and raw values of 0
                // and -5 become -30 and -35.
                int posx = Mathf.CeilToInt(startpos.x + Tool.getRandomInt(-150, 150));
                int posy = Mathf.CeilToInt(startpos.y + Tool.getRandomInt(-150, 150));
                if (posx > 0)
                {
                    posx += 30;
                }
                else
                {
                    posx -= 30;
                }
                if (posy > 0)
                {
                    posy += 30;
                }
                else
                {
                    posy -= 30;
                }
                Vector3 centerpos = new Vector3(posx, posy, startpos.z);
                // Grows from zero to full size in 0.2 seconds with an overshoot while moving out
                // over 0.5 seconds.
                tmp.gameObject.transform.localScale = Vector3.zero;
                var scaletween = DoTweenUtil.DOScale(tmp.gameObject, 1, 0.2f);
                scaletween.SetEase(Ease.OutBack);
                var tween = DoTweenUtil.DOLocalMove(tmp.gameObject, centerpos, 0.5f);
                tween.SetEase(Ease.OutQuart);
                tween.onComplete += () =>
                {
                    // If the bar is inactive, the icon is counted and destroyed at once. Otherwise
                    // it waits 0.02 seconds per index, so the icons leave one after another, then
                    // flies to the target in 0.5 seconds.
                    if(!gameObject.activeInHierarchy){
                        moved++;
                        // count was raised for every icon before any tween ended, so the callback
                        // runs once, when the last icon lands.
                        if (moved >= count && callback != null)
                        {
                            callback();
                        }
                        tmp.DestroyEx();
                    }
                    else
                    {
                        GameMain.instance.StartCoroutine(DelayTimeRun(() =>
                        {
                            var tween2 = DoTweenUtil.DOLocalMoveX(tmp.gameObject, movetopos.x, 0.5f);
                            tween2.SetEase(Ease.OutQuart);
                            var tween1 = DoTweenUtil.DOLocalMoveY(tmp.gameObject, movetopos.y, 0.5f);
                            tween2.onComplete += () =>
                            {
                                moved++;
                                if (moved >= count && callback != null)
                                {
                                    callback();
                                }
                                tmp.DestroyEx();
                            };
                        }, 0.02f * curi));
                    }
                };
                
            }
        }
        else
        {
            // From 10 up, types 0, 3 and 6 send 20 waves 0.04 seconds apart; any other type sends
            // one wave.
            int countnum = 1;
            if (type == 0 || type == 3 || type == 6)
            {
                countnum = 20;
            }
            for (int i = 0; i < countnum; i++)
            {
                // count reaches its total before any coroutine runs, so moved >= count is true only
                // when the last counted icon lands.
                count++;
                GameMain.instance.StartCoroutine(DelayTimeRun(() =>
                {
                    // Each wave spawns two icons at startpos.y with a random x offset of up to 50;
                    // both fly to the target in 0.8 seconds.
                    ImgPrefabs tmp = Prefabs.addObj(gameObject, Prefabs.Imgprefabs).GetComponent<ImgPrefabs>();
                    listcatchs.Add(tmp);
                    if (type == 0)
                    {
                        tmp.setimg("money");
                    }
                    else if (type == 3 || type == 6)
                    {
                        tmp.setimg("cup");
                    }else{
                        tmp.setimg("Energy");
                    }
                    tmp.img.refreImgSize();
                    tmp.transform.localPosition = startpos;
                    //偏移
                    int posx = Mathf.CeilToInt(startpos.x + Tool.getRandomInt(-50, 50));
                    tmp.transform.localPosition = new Vector3(posx, startpos.y);
                    var tween = DoTweenUtil.DOLocalMoveX(tmp.gameObject, movetopos.x, time);
                    tween.SetEase(Ease.OutQuart);
                    var tween1 = DoTweenUtil.DOLocalMoveY(tmp.gameObject, movetopos.y, time);
                    // Only this first icon of the wave counts toward the callback.
                    tween.onComplete += () =>
                    {
                        moved++;
                        if (moved >= count && callback != null)
                        {
                            callback();
                        }
                        tmp.DestroyEx();
                    };

                    // The second icon is neither recorded in listcatchs nor counted; it is
                    // destroyed when its Y tween ends.
                    ImgPrefabs tmp1 = Prefabs.addObj(gameObject, Prefabs.Imgprefabs).GetComponent<ImgPrefabs>();
                    if (type == 0)
                    {
                        tmp1.setimg("money");
                    }
                    else if (type == 3 || type == 6)
                    {
                        tmp1.setimg("cup");
                    }
                    else
                    {
                        tmp1.setimg("Energy");
                    }
                    tmp1.img.refreImgSize();
                    posx = Mathf.CeilToInt(startpos.x + Tool.getRandomInt(-50, 50));
                    tmp1.transform.localPosition = new Vector3(posx, startpos.y);
                    var tween2 = DoTweenUtil.DOLocalMoveX(tmp1.gameObject, movetopos.x, time);
                    tween2.SetEase(Ease.OutQuart);
                    var tween21 = DoTweenUtil.DOLocalMoveY(tmp1.gameObject, movetopos.y, time);
                    tween21.onComplete += () =>
                    {
                        tmp1.DestroyEx();
                    };
                }, 0.04f * i));
            }
        }
    }
    /// <summary>
    /// Waits the given number of seconds, then invokes the callback if it is not null; Effani
    /// starts it on GameMain.instance.
    /// </summary>
    IEnumerator DelayTimeRun(PageCallBack callBack, float time)
    {
        yield return new WaitForSeconds(time);
        if (callBack != null)
        {
            callBack();
        }
    }

    
    /// <summary>
    /// 设置标题合钱等的深度
    /// </summary>
    /// <param name="dep"></param>
    public void setdep(int dep)
    {
        // Keeps the bar at a depth of 50000 or above: 12 becomes 50012, and 60000 is kept as it
        // is.
        if (dep < 50000)
        {
            dep += 50000;
        }
        uipanel.depth = dep;
    }
    /// <summary>
    /// Animates both labels to the stored values without changing which of money and cups is
    /// visible.
    /// </summary>
    public void refregoldani()
    {
        labgold.setNumAni(LocalDataPrefs.getGlod(), "W");
        labcup.setNumAni(LocalDataPrefs.getHeroCup(), "W");
    }
    public void setgoldani(int gold)
    {
        moneyobj.SetActive(true);
        cupobj.SetActive(false);
        labgold.setNumAni(gold, "W");
    }
    /// <summary>
    /// Shows money and hides cups; initData ends with this call, so the cup counter is hidden after
    /// each initData.
    /// </summary>
    public void setgold(int gold)
    {
        moneyobj.SetActive(true);
        cupobj.SetActive(false);
        labgold.setText(gold.ToString(), "W");
    }
    /// <summary>
    /// The cup counterparts of the money setters: cups are shown and money is hidden.
    /// </summary>
    public void setcupani(int cup)
    {
        moneyobj.SetActive(false);
        cupobj.SetActive(true);
        labcup.setNumAni(cup, "W");
    }
    public void setcup(int cup)
    {
        moneyobj.SetActive(false);
        cupobj.SetActive(true);
        labcup.setText(cup.ToString(), "W");
    }

    public override void ShowInit()
    {
        base.ShowInit();
    }

    /// <summary>
    /// MoveTo is given the energy label's world position and pos. Afterwards the icon doubles in
    /// size over 1 second while its alpha fades, and it is destroyed and the callback run when the
    /// scale tween ends.
    /// </summary>
    public void TiliMoveTo(Vector3 pos, PageCallBack callback)
    {
        ImgPrefabs img = Prefabs.addObj(gameObject, Prefabs.Imgprefabs).GetComponent<ImgPrefabs>();
        img.setimg("Energy");
        img.MoveTo(labenergy.transform.position, pos, () =>
        {
            var scaletween = DoTweenUtil.DOScale(img.gameObject, 2, 1f);

            DoTweenUtil.DoLiner(100, 0, 1f, (num) =>
            {
                // DoLiner counts from 100 down to 0, and dividing by 100 turns that into an alpha
                // from 1 to 0.
                float alphaf = num / 100f;
                img.img.alpha = alphaf;
            });

            scaletween.onComplete += () =>
            {
                img.DestroyEx();
                if (callback != null)
                    callback();
            };
        }, false);
    }

    public void refrevip()
    {
        // Turning VIP off shows the bar and its label again.
        if (LocalDataPrefs.gameData.isvip)
        {
            energyobj.gameObject.SetActive(false);
            labenergy.gameObject.SetActive(false);
        }
        else
        {
            energyobj.gameObject.SetActive(true);
            labenergy.gameObject.SetActive(true);
        }
    }
}
