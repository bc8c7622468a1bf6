/*
 * Builds and maintains a scrollable list of task rows, at most one TaskItem per task type 1 to 12,
 * from the step definitions in TaskInfoDef.datas and the two progress values (tpro and curtpro)
 * that LocalDataPrefs keeps for each type. initData rebuilds the whole list, placing steps whose
 * target is already reached before steps not yet reached. refreTask takes one row of that list and
 * slides it out. It then either puts the next reached step of the same type in its place or closes
 * the gap and appends that type's next step. listTaskItems holds the rows in layout order, and
 * both methods index into it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageTaskLists : PageBase
{
    //返回
    UIButton btnback;
    public GameObject page;

    //列表
    UIGrid uigrid;
    UIScrollView scroll;

    public PageTitle pagetitle;
    //是否正在某些Action
    public bool isfinishing = false;

    public UISprite labtaskselect;
    public UISprite labtasknoselect;
    public UISprite labtitle;

    /// <summary>
    /// Rows in the order they are laid out; refreTask relies on this order when it moves every row
    /// after the claimed one up by one row.
    /// </summary>
    List<TaskItem> listTaskItems = new List<TaskItem>();
    /// <summary>
    /// Stored by initData and invoked after the back button's closing animation; when it is null,
    /// the call is skipped.
    /// </summary>
    PageCallBack closecallback;
    public PageTaskLists()
    {
        
    }
    public override void PageAwake()
    {
        base.PageAwake();
        btnback = transform.Find("page/btnback").GetComponent<UIButton>();
        page = transform.Find("page").gameObject;
        uigrid = transform.Find("page/Scroll View/Grid").GetComponent<UIGrid>();        scroll = transform.Find("page/Scroll View").GetComponent<UIScrollView>();        labtaskselect = transform.Find("page/btntask/seleckobj/txtselect").GetComponent<UISprite>();        labtasknoselect = transform.Find("page/btntask/seleckobjno/txtselectno").GetComponent<UISprite>();        labtitle = transform.Find("page/title/labtitle").GetComponent<UISprite>();
    }
    public override void PageStart()
    {
        base.PageStart();
        // A click while the public isfinishing flag is true does nothing; otherwise endAni plays
        // on page over 0.5 seconds and then the close callback runs.
        UIEventListener.Get(btnback.gameObject).onClick += (p) =>
        {
            if (isfinishing) return;

            endAni(page, () =>
            {
                if (closecallback != null)
                    closecallback();

            }, 0.5f);
        };
    }
    public override void PageUpate()
    {
        base.PageUpate();
    }

    public override void ShowInit()
    {
        base.ShowInit();

        // The title bar is created on the first show if it is still unset and reused afterwards;
        // setdep reads it.
        if (pagetitle == null)
        {
            pagetitle = Prefabs.addObj(gameObject, Prefabs.PageTitle).GetComponent<PageTitle>();
        }
        pagetitle.initData(this);
        isfinishing = false;
    }

    public override void DestroyEx()
    {
        base.DestroyEx();
    }

    /// <summary>
    /// Destroys every row and empties the list; initData does the same teardown before it rebuilds.
    /// </summary>
    public void ClearGrid()
    {
        for (int i = 0; i < listTaskItems.Count; i++)
        {
            listTaskItems[i].DestroyEx();
        }
        listTaskItems.Clear();
    }
    public void initData(PageCallBack closecallback)
    {
        this.closecallback = closecallback;
        // Old rows are destroyed first, so a rebuild never leaves earlier rows in the grid.
        for (int i = 0; i < listTaskItems.Count; i++)
        {
            listTaskItems[i].DestroyEx();
        }
        listTaskItems.Clear();
        // Types 1, 4, 10 and 11 that have no reached step go to the very end, after the other
        // unreached types, instead of being sorted by progress.
        List<int> cannotchangetypes = new List<int>();//第一，启动，领取，等级
        cannotchangetypes.Add(1);
        cannotchangetypes.Add(4);
        cannotchangetypes.Add(10);
        cannotchangetypes.Add(11);
        // Records the types that already got a reached-step row, so the second pass adds no second
        // row for them.
        List<int> selectsnowtypes = new List<int>();
        // First pass: a type gets a row here when one of its steps has a target above tpro but not
        // above curtpro; these rows come first, in type order.
        for (int type = 1; type < 13; type++)
        {
            int tpro = LocalDataPrefs.gameData.getTaskPro(type).getValue();
            int curtpro = LocalDataPrefs.gameData.getCurTaskPro(type).getValue();
            TaskInfoDefBean taskInfo = findTaskInfo(type, tpro, curtpro);
            if (taskInfo != null)
            {
                selectsnowtypes.Add(taskInfo.tasktype);
                TaskItem taskItem = Prefabs.addObj(uigrid.gameObject, Prefabs.TaskItem).GetComponent<TaskItem>();
                taskItem.setdata(this, taskInfo, tpro, curtpro);
                listTaskItems.Add(taskItem);
            }
        }
        List<TaskInfoDefBean> listfinish = new List<TaskInfoDefBean>();
        List<TaskInfoDefBean> listcanchanges = new List<TaskInfoDefBean>();
        // Second pass: a type without a reached step shows its first step whose target is above
        // curtpro; a type with neither kind of step gets no row.
        for (int type = 1; type < 13; type++)
        {
            int tpro = LocalDataPrefs.gameData.getTaskPro(type).getValue();
            int curtpro = LocalDataPrefs.gameData.getCurTaskPro(type).getValue();
            TaskInfoDefBean taskInfo = findTaskInfoFinish(type, curtpro);
            if (taskInfo != null && !selectsnowtypes.Contains(type))
            {
                if (cannotchangetypes.Contains(type))
                {
                    listcanchanges.Add(taskInfo);
                }
                else
                {
                    listfinish.Add(taskInfo);
                }
            }
        }
        // Sorts by curtpro / targetvalue, highest first: progress 8 of 10 (0.8) is listed before 3
        // of 12 (0.25). List.Sort is not stable, so steps with equal ratios may swap.
        listfinish.Sort((b1, b2) =>
        {
            int type1 = b1.tasktype;
            int type2 = b2.tasktype;
            int tpro1 = LocalDataPrefs.gameData.getCurTaskPro(type1).getValue();
            int tpro2 = LocalDataPrefs.gameData.getCurTaskPro(type2).getValue();

            float per1 = (float)tpro1 / b1.targetvalue.getValue();
            float per2 = (float)tpro2 / b2.targetvalue.getValue();
            if (per1 > per2)
            {
                return -1;
            }
            else if (per1 == per2)
            {
                return 0;
            }
            return 1;
        });
        // Unreached rows are appended after the reached ones, with the sorted rows before those of
        // types 1, 4, 10 and 11.
        for (int i = 0; i < listfinish.Count; i++)
        {
            int type = listfinish[i].tasktype;
            int tpro = LocalDataPrefs.gameData.getTaskPro(type).getValue();
            int curtpro = LocalDataPrefs.gameData.getCurTaskPro(type).getValue();
            TaskItem taskItem = Prefabs.addObj(uigrid.gameObject, Prefabs.TaskItem).GetComponent<TaskItem>();
            taskItem.setdata(this, listfinish[i], tpro, curtpro);
            listTaskItems.Add(taskItem);
        }
        for (int i = 0; i < listcanchanges.Count; i++)
        {
            int type = listcanchanges[i].tasktype;
            int tpro = LocalDataPrefs.gameData.getTaskPro(type).getValue();
            int curtpro = LocalDataPrefs.gameData.getCurTaskPro(type).getValue();
            TaskItem taskItem = Prefabs.addObj(uigrid.gameObject, Prefabs.TaskItem).GetComponent<TaskItem>();
            taskItem.setdata(this, listcanchanges[i], tpro, curtpro);
            listTaskItems.Add(taskItem);
        }
        // Lays the new rows out on the grid's next update and scrolls back to the start of the
        // list.
        uigrid.repositionNow = true;
        scroll.ResetPosition();
    }
    /// <summary>
    /// Returns the first step of this type, in TaskInfoDef.datas order, with tpro &lt; target &lt;=
    /// curtpro. With targets 10, 20 and 30, tpro 10 and curtpro 25, it returns the 20 step; with
    /// curtpro 15 it returns null.
    /// </summary>
    TaskInfoDefBean findTaskInfo(int type, int tpro, int curtpro)
    {
        for (int i = 0; i < TaskInfoDef.datas.Count; i++)
        {
            TaskInfoDefBean bean = TaskInfoDef.datas[i];
            if (bean.tasktype == type
                && bean.targetvalue.getValue() > tpro
                && bean.targetvalue.getValue() <= curtpro)
            {
                return bean;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first step of this type whose target is above curtpro, or null once curtpro has
    /// reached every target.
    /// </summary>
    TaskInfoDefBean findTaskInfoFinish(int type, int curtpro)
    {
        for (int i = 0; i < TaskInfoDef.datas.Count; i++)
        {
            TaskInfoDefBean bean = TaskInfoDef.datas[i];
            if (bean.tasktype == type
                && bean.targetvalue.getValue() > curtpro)
            {
                return bean;
            }
        }
        return null;
    }
    /// <summary>
    /// Same search as findTaskInfoFinish but compared with tpro: the first step above tpro, which
    /// refreTask appends when no reached step remains.
    /// </summary>
    TaskInfoDefBean findTaskInfo(int type, int tpro)
    {
        for (int i = 0; i < TaskInfoDef.datas.Count; i++)
        {
            TaskInfoDefBean bean = TaskInfoDef.datas[i];
            if (bean.tasktype == type && bean.targetvalue.getValue() > tpro)
            {
                return bean;
            }
        }
        return null;
    }
    /// <summary>
    /// The page gets dep, the scroll panel dep + 1 and the title dep + 2, so the list draws above
    /// the page and the title above both; PageTitle.setdep further lifts values below 50000.
    /// </summary>
    public void setdep(int dep)
    {
        setdepbase(dep);
        scroll.panel.depth = dep + 1;
        pagetitle.setdep(dep + 2);
    }

    /// <summary>
    /// The claimed row slides out to the left. If another step of the same type is claimable, a new
    /// row slides in from the right to take its place. Otherwise the rows below the removed one
    /// move up by one row height of 280, and the next unclaimed step is added at the bottom.
    /// </summary>
    public void refreTask(TaskItem taskitem, TaskInfoDefBean taskbean, PageCallBack callback)
    {
        // Stays 0 if the row is not in the list, so the gap logic then treats it as the first row.
        int index = 0;
        for (int i = 0; i < listTaskItems.Count; i++)
        {
            if (listTaskItems[i] == taskitem)
            {
                index = i;
                break;
            }
        }
        // Everything else waits for this 0.5 second slide to x = -900 to end, so progress is read
        // at that point and not when refreTask is called.
        var movetween = DoTweenUtil.DOLocalMoveX(taskitem.gameObject, -900, 0.5f);
        movetween.onComplete += () =>
        {
            int tasktype = taskbean.tasktype;
            int tpro = LocalDataPrefs.gameData.getTaskPro(tasktype).getValue();
            int curTpro = LocalDataPrefs.gameData.getCurTaskPro(tasktype).getValue();

            TaskInfoDefBean newtaskInfo = findTaskInfo(taskbean.tasktype, tpro, curTpro);
            TaskInfoDefBean newtaskInfo1 = findTaskInfo(taskbean.tasktype, tpro);
            if (newtaskInfo != null)
            {
                //替换
                TaskItem tasknew = Prefabs.addObj(uigrid.gameObject, Prefabs.TaskItem).GetComponent<TaskItem>();
                tasknew.setdata(this, newtaskInfo, tpro, curTpro);
                // Inserted before the old row, which stays in the list until the end of this
                // handler; removing it there leaves the new row at the old index.
                listTaskItems.Insert(index, tasknew);

                // Starts off-screen to the right at the old row's height and slides to x = 0; the
                // callback waits for that slide.
                tasknew.transform.localPosition = new Vector3(900, taskitem.transform.localPosition.y);
                var tween = DoTweenUtil.DOLocalMoveX(tasknew.gameObject, 0, 0.5f);
                tween.onComplete += () =>
                {
                    if (callback != null)
                        callback();
                };
            }
            else
            {
                // The current last row's position is read before any row is added, so a new row
                // goes one 280-unit row below it.
                int posx = (int)listTaskItems[listTaskItems.Count - 1].transform.localPosition.x;
                int posy = (int)listTaskItems[listTaskItems.Count - 1].transform.localPosition.y;
                //添加
                if (newtaskInfo1 != null)
                {
                    TaskItem tasknew = Prefabs.addObj(uigrid.gameObject, Prefabs.TaskItem).GetComponent<TaskItem>();
                    tasknew.setdata(this, newtaskInfo1, tpro, curTpro);
                    // Added last, one row below the last one, so the loop below moves it up into
                    // the last row's place, as it moves the rows after the removed one.
                    listTaskItems.Add(tasknew);
                    tasknew.transform.localPosition = new Vector3(0, posy - 280);
                   
                }
                
                
                // Runs while the old row is still in the list, so indices match the layout before
                // removal. With rows at y 0, -280 and -560 and index 0, the rows at -280 and -560
                // move to 0 and -280, and a row added at -840 moves to -560.
                for (int i = 0; i < listTaskItems.Count; i++)
                {
                    TaskItem item = listTaskItems[i];
                    if (i > index)
                    {
                        float posy2 = listTaskItems[i].transform.localPosition.y + 280;
                        DoTweenUtil.DOLocalMoveY(item.gameObject, posy2, 0.5f);
                    }
                }
                //修改完
                GameMain.instance.StartCoroutine(DelayTimeRun(() =>
                {
                    // Reached 0.5 seconds later, the length of the move-up tweens, through a
                    // coroutine started on GameMain.instance.
                    if (callback != null)
                        callback();
                }, 0.5f));
            }
            // Runs on both branches, after the new layout has been started.
            taskitem.DestroyEx();
            listTaskItems.Remove(taskitem);
        };
    }
    /// <summary>
    /// Waits the given number of seconds, then invokes the callback if it is not null.
    /// </summary>
    IEnumerator DelayTimeRun(PageCallBack callBack,float time)
    {
        yield return new WaitForSeconds(time);
        if (callBack != null)
        {
            callBack();
        }
    }
    /// <summary>
    /// Chooses sprite names by Statics.isCN(), then calls refreImgSize on each so its size follows
    /// the new sprite.
    /// </summary>
    public override void refreLan()
    {
        base.refreLan();
        //任务
        if (Statics.isCN())
        {
            labtaskselect.spriteName = "taskrenwu";
            labtasknoselect.spriteName = "taskrenwu";
            labtitle.spriteName = "taskrenwu";
        }
        else
        {
            labtaskselect.spriteName = "Mission-1";
            labtasknoselect.spriteName = "Mission-1";
            labtitle.spriteName = "Mission";
            
        }
        labtaskselect.refreImgSize();
        labtasknoselect.refreImgSize();
        labtitle.refreImgSize();
    }
}
