/*
 * Shows one task row in the task list and lets the player claim its reward. setdata fills in the
 * name, the gold and energy amounts, the progress bar and the finished or in-progress look.
 * Clicking the finish button once progress reaches the target sets the page's isfinishing flag and
 * this item's isclick, adds the rewards, and plays fly animations through the page title. It then
 * asks the page to refresh this task, and isfinishing is cleared in that last callback. The click
 * handler reads pagetask and bean, so setdata must run before any click.
 */
using DG;
using DG.Tweening;
using UnityEngine;

public class TaskItem : BaseObject {
    private UILabel labname;
    private GameObject finish;
    private GameObject ing;
    private UISprite pro;
    private UISprite ingbg;

    private GameObject goldobj;
    private GameObject energyobj;

    private UILabel labgold;
    private UILabel labenergy;

    private UIButton btnfinish;

    private PageTaskLists pagetask;
    public TaskInfoDefBean bean;
    private int taskpro;//任务的进度
    private int curtaskpro;
    private UILabel labpro;

    private GameObject namefinishbg;
    private GameObject namenofinishbg;

    private UISprite imging;
    private UISprite imgfinish;
    // Use this for initialization
    void Awake () {
        labname = transform.Find("labname").GetComponent<UILabel>();
        finish = transform.Find("finish").gameObject;
        ing = transform.Find("Ing").gameObject;
        pro = transform.Find("pro/pro").GetComponent<UISprite>();
        ingbg = transform.Find("Ing/bg").GetComponent<UISprite>();

        energyobj= transform.Find("energyobj").gameObject;
        goldobj = transform.Find("goldobj").gameObject;
        labgold = transform.Find("goldobj/labmoney").GetComponent<UILabel>();
        labenergy = transform.Find("energyobj/labenergy").GetComponent<UILabel>();

        btnfinish= transform.Find("btnfinish").GetComponent<UIButton>();
        labpro= transform.Find("pro/labpro").GetComponent<UILabel>();

        namenofinishbg = transform.Find("namenofinishbg").gameObject;
        namefinishbg = transform.Find("namefinishbg").gameObject;

        imging = ing.transform.Find("img").GetComponent<UISprite>();
        imgfinish = finish.transform.Find("img").GetComponent<UISprite>();
    }
	// Use this for initialization
	void Start () {
        UIEventListener.Get(btnfinish.gameObject).onClick += (go) => {
            // isfinishing is shared through the page, so while any row is claiming, every row
            // ignores clicks; isclick blocks a second claim on this row.
            if(isclick|| pagetask.isfinishing) {
                return;
            }
            // This is the same test setdata uses to show the finished state, so the button only
            // pays out on rows drawn as finished.
            if (curtaskpro >= this.bean.targetvalue.getValue()) {
                //领取奖励
                pagetask.isfinishing = true;
                // This stops the pulsing tween started in setdata and puts the scale back to 1.
                startBtnAni(finish,false);
                isclick = true;
                LocalDataPrefs.gameData.setTaskBeforePro(bean.tasktype,bean.targetvalue);
                //领取奖励动画
                if(bean.money.getValue()>0) {
                    // Gold is added here, before its animation; MoneyAni only animates and
                    // refreshes the display.
                    LocalDataPrefs.AddGold(bean.money,true);
                    labgold.setNumAni(0, "W");
                    // With gold, the removal chain follows the gold animation, and any energy
                    // animation runs alongside it with an empty callback.
                    MoneyAni(() => {
                        removeAni(() => {
                            pagetask.isfinishing = false;
                        });
                    });
                    if (bean.energy.getValue() > 0) {
                        labenergy.setNumAni(0, "W");
                        EnergyAni(() => {
                        });
                    }
                } else {
                    //移除动画
                    if (bean.energy.getValue() > 0) {
                        // Without gold, the removal chain follows the energy animation instead.
                        EnergyAni(() => {
                            removeAni(() => {
                                pagetask.isfinishing = false;
                            });
                        });
                    }
                    
                }
                       
            }
        };
    }
    private void removeAni(PageCallBack callback) {
        // The page refreshes the list for this item and bean, and the callback passed in is what
        // clears isfinishing.
        pagetask.refreTask(this, bean, callback);
    }
    private void EnergyAni(PageCallBack callback) {
        // Energy goes into gameData before the fly effect starts (effect type 1). The title's
        // energy display is refreshed only when the effect ends, and then the callback runs. With
        // no energy, the callback runs at once.
        if (bean.energy.getValue() > 0) {
            LocalDataPrefs.gameData.AddEnergy(bean.energy.getValue());
            pagetask.pagetitle.Effani(1, bean.energy.getValue(), labenergy.transform.position, () => {
                pagetask.pagetitle.refreenergy();
                if (callback != null) {
                    callback();
                }
            });
        } else {
            if (callback != null) {
                callback();
            }
        }
    }
    private void MoneyAni(PageCallBack callback) {
        // This only plays effect type 0 from the gold label and refreshes the title's gold; it
        // adds no gold itself.
        if (bean.money.getValue() > 0) {
            pagetask.pagetitle.Effani(0, bean.money.getValue(), labgold.transform.position, () => {
                pagetask.pagetitle.refregoldani();
                if (callback != null) {
                    callback();
                }
            });
        } else {
            if (callback != null) {
                callback();
            }
        }
    }
 
    // Update is called once per frame
    void Update () {
		
	}
    public override void ShowInit() {
        base.ShowInit();
        // Clearing isclick lets a reused row be claimed again.
        isclick = false;
    }
    public override void DestroyEx() {
        base.DestroyEx();
    }
    /// <summary>
    /// Set on the first successful claim and only cleared by ShowInit.
    /// </summary>
    private bool isclick = false;
    //传进父类，这个任务，任务总进度，  当前任务进度
    /// <param name="pagetask">PageTaskLists的实例</param>
    /// <param name="bean">任务实体对象</param>
    /// <param name="taskpro">该任务完成的当前进度</param>
    /// <param name="curtaskpro">该任务的总进度值</param>
    public void setdata(PageTaskLists pagetask, TaskInfoDefBean bean, int taskpro, int curtaskpro) {
        this.pagetask = pagetask;
        this.bean = bean;
        this.taskpro = taskpro;
        this.curtaskpro = curtaskpro;
        labname.text = bean.getcontent();
        //金钱
        goldobj.gameObject.SetActive(false);
        energyobj.gameObject.SetActive(false);
        if (bean.money.getValue() > 0) {
            goldobj.gameObject.SetActive(true);
            labgold.setText(bean.money.getValue().ToString(), "W");
        }
        if (bean.energy.getValue() > 0) {
            energyobj.gameObject.SetActive(true);
            labenergy.setText(bean.energy.getValue().ToString(), "W");
        }
        energyobj.transform.localPosition = new Vector3(0,0);
        goldobj.transform.localPosition= new Vector3(0, 0);
        // When both rewards show, they sit 100 units either side of centre; a single reward stays
        // at 0.
        if(bean.money.getValue()>0&&bean.energy.getValue()>0) {
            //两个都显示
            energyobj.transform.localPosition = new Vector3(100, 0);
            goldobj.transform.localPosition = new Vector3(-100, 0);
        }
        finish.gameObject.SetActive(false);
        ing.gameObject.SetActive(false);
        //当前任务总进度值
        int targetvalue = bean.targetvalue.getValue();
        //显示就是这个
        int showtargetvalue = curtaskpro;
        bool isfinish = false;
        //大于任务数，就显示为完成
        if (curtaskpro>= bean.targetvalue.getValue()) {
            showtargetvalue = targetvalue;
            finish.gameObject.SetActive(true);
            startBtnAni(finish.gameObject, true);
            isfinish = true;

            namenofinishbg.SetActive(false);
            namefinishbg.SetActive(true);
        } else {
            namenofinishbg.SetActive(true);
            namefinishbg.SetActive(false);
            ing.gameObject.SetActive(true);
        }
       
        // These task types show only 0/1 or 1/1, whatever their counts are.
        if(bean.tasktype == 1|| bean.tasktype == 4 || bean.tasktype == 10 || bean.tasktype == 11) {
            if (isfinish) {
                labpro.setText(1 + "/" + 1, "W");
                pro.fillAmount = 1;
            }else {
                labpro.setText(0 + "/" + 1, "W");
                pro.fillAmount = 0;
            }
        }else {
            labpro.setText(showtargetvalue + "/" + targetvalue, "W");
            // With target 5 and curtaskpro 3, the fill is 0.6; the fill uses the uncapped
            // progress.
            pro.fillAmount = (float)curtaskpro / (float)bean.targetvalue.getValue();
        }
        
    }
    /// <summary>
    /// With isani true, the button starts at 0.9 scale and ping-pongs toward 1.1 over 0.25 s with
    /// BackOut easing. With false, the scale returns to 1 and the TweenScale component is
    /// destroyed, which stops the loop.
    /// </summary>
    public void startBtnAni(GameObject btn,bool isani) {
        if (isani) {
            btn.transform.localScale = new Vector3(0.9f, 0.9f);
            TweenScale add = TweenScale.Begin(btn, 0.25f, new Vector3(1.1f, 1.1f));
            add.style = UITweener.Style.PingPong;
            add.method = UITweener.Method.BackOut;
        } else {
            btn.gameObject.transform.localScale = new Vector3(1, 1);
            Destroy(btn.GetComponent<TweenScale>());
        }
    }
    public override void refreLan() {
        base.refreLan();
        // The Chinese or English status sprites are chosen, then both are resized to fit the new
        // image.
        if (Statics.isCN()) {
            imgfinish.spriteName = "taskwancheng";
            imging.spriteName = "taskjinxingzhong";
        }else {
            imgfinish.spriteName = "Complete";
            imging.spriteName = "Undone";
        }
        imgfinish.refreImgSize();
        imging.refreImgSize();
    }
}
