/*
 * One row in a score list, showing the rank index, name and score. Its buttons open the user info
 * page for the row's imei, ban the user after a confirm dialog, or lift the ban. Ban and unban
 * both call SubmissionScoretest with the row's imei and country and with flag 1 or 0. The handlers
 * read scoreBean and platform, so initdata must run before any click.
 */
using UnityEngine;

public class userMessageItem : BaseObject {
    private UILabel labnum;
    private UILabel labname;
    private UILabel labfenshu;
    private UIButton btnchakan;
    private UIButton btnfenghao;
    private UIButton btnjiefeng;
    private ScoreBean scoreBean;

    private int platform;
    // Use this for initialization
    void Awake() {
        labnum = transform.Find("labnum").GetComponent<UILabel>();
        labname = transform.Find("labname").GetComponent<UILabel>();
        labfenshu = transform.Find("labfenshu").GetComponent<UILabel>();
        btnchakan=  transform.Find("btnchakan").GetComponent<UIButton>();
        btnfenghao = transform.Find("btnfenghao").GetComponent<UIButton>();
        btnjiefeng = transform.Find("btnjiefeng").GetComponent<UIButton>();
    }
	
	// Use this for initialization
	void Start () {
        UIEventListener.Get(btnchakan.gameObject).onClick += (GameObject obj) => {
            string imei= scoreBean.imei;
            PageUserInfo page = PageManage.startPage(Prefabs.PageUserInfo).GetComponent<PageUserInfo>();
            page.initdata(imei);
        };
        UIEventListener.Get(btnfenghao.gameObject).onClick += (GameObject obj) => {
            PageManage.showMessage("是否封号",()=> {
                string imei = scoreBean.imei;
                // The ban passes a fixed name string and flag 1; the unban further down passes
                // scoreBean.name and flag 0.
                HttpUtil.Instance.SubmissionScoretest(imei, scoreBean.country, "xxx", platform, 1, (errtype, str) => {
                    if (errtype == HttpError.NoError) {
                        GameTipManage.ShowTips("ban成功");
                    }else {
                        GameTipManage.ShowTips("通信失败" + str);
                    }
                });
            });
            
            
        };
        // Unlike the ban, lifting a ban needs no confirm dialog.
        UIEventListener.Get(btnjiefeng.gameObject).onClick += (GameObject obj) => { string imei = scoreBean.imei;
            HttpUtil.Instance.SubmissionScoretest(imei, scoreBean.country, scoreBean.name, platform, 0, (errtype, str) => {
                if (errtype == HttpError.NoError) {
                    GameTipManage.ShowTips("解ban成功");
                } else {
                    GameTipManage.ShowTips("通信失败" + str);
                }
            });
        };
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void initdata(ScoreBean bean, int index,int platform) {
        this.scoreBean = bean;
        labfenshu.text = bean.score.ToString();
        labname.text = bean.name;
        labnum.text = index.ToString();
        this.platform = platform;
    }
}
