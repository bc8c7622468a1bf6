using LitJson;
using UnityEngine;
//建筑存储数据
public class BuildDataBean : SerializableBean {

    /// <summary>
    /// Per-building state kept in the save, so a building can resume its work, search or boss fight
    /// after a restart.
    /// </summary>
    public ShipData buildshipData;//建船船坞的 
    public MaterialsBean materialBean;// 建船的需要的原料

    public BuildItemDataBean builditembean;//制作道具需要的原料


    public int mapcellx;//格子位置 x
    public int mapcelly;//格子位置 y
    public int buildtype;//建筑类型 根据类型确定建筑的敌人

    /// <summary>
    /// Counted against maxday.
    /// </summary>
    public int VolcanoDay;//火山深睡次数
    public int maxday;//火山最大深睡次数

    public bool isWork;//水手是否开工

    /// <summary>
    /// Kept apart from mapcellx/mapcelly so the interrupted position is not overwritten by the
    /// current one.
    /// </summary>
    public int reMapcellx;//中断的格子位置 x
    public int reMapcelly;//中断的格子位置 y
    public bool isPirateBack;       //是否是海盗从地牢里面回到海上

    public bool isAddSailExp;//是否进程序添加过经验

    public bool isSeachFinish;//是否搜索到完成 海上

    public bool isclickok;


    #region 海上重启继续当前状态 基本已经无效
    public string itemimg;//可以被采集的道具

    public string itemland;//海岸图片

    public bool isWell;//是否是井

    #endregion

    #region 恶魔先生 船坞条件的状态

    public bool isDizziness;//极限状态下恶魔开始眩晕

    #endregion


    #region Boss1


    public int boss1type;//恶魔的状态
    public int imgdir;//图片反转
    public int bossattdir;//monsterStatus 0 idle 1 walk 2 attack 3 skill 1 
    public int bossmovedir;//移动的方向 0 左 1右 2 下 3上

    public int bossDizCount;//恶魔出现的旋风的数量
    public int bosstype3Count;//技能3的出现的数量

    public int bossgphase;//生动画阶段
    #endregion



    #region nv
    public bool isSleepVolcano;//是否在睡眠火山

    #endregion
    //怪物召唤类

#region boss3
    //火山爆发BOSS
    public int throwCDMax;//火山爆发的冲锋
    public int throwCD;//火山爆发的冲锋时间

#endregion 


#region boss5


    #region
    internal bool isVolcanoeruptionEruption;//是否在睡眠火山

    #endregion





#endregion 



#region boss4
    //海洋之神
    public int bosselectricMax;//boss出发雷电的数量
    public int bosselectricNum;//boss出发雷电的次数
     //关键字用来判断是否到了闪电的中心
     //0 最左边
     //1 中间
     //2 最右边

    public int selectricindex;//当前选中的索引值


#region 技能
	//火山人做计数 适合一次一次的回合

	public int DizzinessCount;//火焰技能
	public int DizzinessNum;//火焰技能
	
	internal int shiParalysisDay;
#endregion


#endregion 

#region boss7
    //唤狼
    public bool isSkill7;//优先级初始化加五
    public int skill7Num;//火焰技能
    public int skill7Count;//火焰技能


#endregion


    //boss10召唤
    public bool iszhaohuo;
    public int zhaohuonum;
    public int fireattack;
    public int zhaohuocount;


    public BuildDataBean() {

    }
    /// <summary>
    /// Defaults to empty rather than null, as does strbosstype3cell.
    /// </summary>
    public string strtargetcell = string.Empty;

	public string strbosstype3cell = string.Empty;
}
