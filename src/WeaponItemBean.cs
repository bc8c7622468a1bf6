using System;
using UnityEngine;
public class WeaponItemBean:SerializableBean
{
    //0 燃烧火焰 1冰冻减速 2闪电晕眩 3大炮攻击 4船身的防御              
    public int id;
    public int lv;   
	public String uid=string.Empty;
	/// <summary>
	/// Price step per level, used by getupgrade and getupgradeprice.
	/// </summary>
	AntiCrackNum anti100 = new AntiCrackNum(100);
	public WeaponItemBean()
		: base()
	{
        
    }
    public WeaponItemBean(string uid, int id)
        : base()
	{
		this.uid = uid;
		this.id = id;
		int type = LevelData.getWeaponItemType(id);
	}



	public string tostring()
	{
        string tmp = string.Empty;
        //反射获取属性
        Type t = base.GetType();
		// Lists public fields only, with their count before '#'. The private anti100 is not
		// included.
		tmp +=(t.GetFields().Length+ "#");
		foreach (System.Reflection.FieldInfo field in t.GetFields())
		{
			tmp += field.Name + " value :" + field.GetValue(this) + "\n";
		}
        return tmp;
    }

	

	

    #region 武器皮肤

	public void addlv() {
        // Level never goes past the configured lvmax.
        if (lv < getmaxlv()) {
            lv++;
        }

    }

    public int getmaxlv() {
        return LevelData.getWeaponItem(id).lvmax;
    }
    /// <summary>
    /// Determines whether this instance is canlevelup.是否可以升级
    /// </summary>
    /// <returns><c>true</c> if this instance is canlevelup; otherwise, <c>false</c>.</returns>
    public bool iscanlevelup()
    {
        return lv < getmaxlv();
    }

    /// <summary>
    /// Gets the gunadd.获取炮弹的增加
    /// </summary>
    /// <returns>The gunadd.</returns>
    float getgunadd()
    {
        return LevelData.getWeaponItem(id).gunadd;
    }
    public float getattadd()
    {
        return LevelData.getWeaponItem(id).attadd;
    }
    
    /// <summary>
    /// 获取威力
    /// </summary>
    /// <returns>The value.</returns>
    public int getvalue()
    {
        int initatt = LevelData.getWeaponItemAtt(id);
        // Floored after scaling. For example, att 10, attadd 1.5 and lv 3 give 10 + 4 = 14.
        return initatt + Mathf.FloorToInt(getattadd() * lv);
    }
    /// <summary>
    /// 获得弹药数量
    /// </summary>
    /// <returns>The gunnum.</returns>
    public int getgunnum()
    {
        int gun = LevelData.getWeaponItem(id).gun;
        // Ammo count falls as level rises. For example, gun 20, gunadd 1.5 and lv 3 give 20 - 4 =
        // 16.
        return gun - Mathf.FloorToInt(getgunadd() * lv);
    }
    /// <summary>
    /// 获取护盾的血量
    /// </summary>
    /// <returns>The addhp.</returns>
    public int getaddhp()
    {
        int gun = LevelData.getWeaponItem(id).gun;
        // Uses the same gun field as getgunnum but adds the bonus, so shields gain HP as level
        // rises.
        return gun + Mathf.FloorToInt(getgunadd() * lv);
    }
    /// <summary>
    ///gets the gunaddnext.后一颗级的炮弹数目
    /// </summary>
    /// <returns>The gunaddnext.</returns>
    public int getgunaddnext()
    {
        int gun = LevelData.getWeaponItem(id).gun;
        return gun - Mathf.FloorToInt(getgunadd() * (lv + 1));
    }
    /// <summary>
    /// 获取下一级的血量
    /// </summary>
    /// <returns>The addhpnext.</returns>
    public int getaddhpnext()
    {
        int gun = LevelData.getWeaponItem(id).gun;
        return gun + Mathf.FloorToInt(getgunadd() * (lv + 1));
    }
	/// <summary>
    /// 获取特定等级的值
    /// </summary>
    /// <returns>The valuebefore.</returns>
    /// <param name="addlv">Addlv.</param>
	public int getvaluebefore(int addlv)
	{
		int initatt = LevelData.getWeaponItemAtt(id);
		// The level is clamped to 0 when addlv is larger than lv.
		return initatt + Mathf.FloorToInt(getattadd() * (lv -addlv > 0 ?lv -addlv:0));
	}
	/// <summary>
    /// gets the gunaddbefore.获取子弹特定等级的值
    /// </summary>
    /// <returns>The gunaddbefore.</returns>
	public int getgunaddbefore(int addlv)
	{
		int gun = LevelData.getWeaponItem(id).gun;
		return gun - Mathf.FloorToInt(getgunadd() * (lv-addlv>0?lv-addlv:0));
	}
	/// <summary>
    ///获取防御罩特定级的值 
    /// </summary>
    /// <returns>The addhpbefore.</returns>
	public int getaddhpbefore(int addlv)
	{
        int gun = LevelData.getWeaponItem(id).gun;
        return gun +Mathf.FloorToInt( getgunadd() * (lv - addlv > 0 ? lv - addlv : 0));
	}
	
    /// <summary>
    /// 小于0的话好像不会走
    /// </summary>
    /// <returns>The nextvalue.</returns>
    public int getnextvalue() {
        int initatt = LevelData.getWeaponItemAtt(id);
        return initatt + Mathf.FloorToInt(getattadd() * (lv+1 ));
    }
    #endregion

	/// <summary>
	/// Gets the image.获取图片
	/// </summary>
	/// <returns>The image.</returns>
	public string getImg()
	{
		return LevelData.getWeaponItemImg(id);
	}
	/// <summary>
	/// Gets the name of the item.给取名子
	/// </summary>
	/// <returns>The item name.</returns>
	public string getitemName()
	{
		return LevelData.getWeaponItemName(id);
	}
	/// <summary>
	/// Gets the type.获取恶如
	/// </summary>
	/// <returns>The type.</returns>
	public int gettype()
	{
		return LevelData.getWeaponItemType(id);
	}

    /// <summary>
    /// Subs the durability.移除耐久性
    /// </summary>
    public void subDurability() {
        
    }
   

    /// <summary>
    /// Gets the item att1 img.
    /// </summary>
    /// <returns>The item att1 img.</returns>
    public string getItemAtt1Img(){
		string img = string.Empty;
		
		
		// Types other than gun and lamp get an empty image name.
		if (gettype()== (EnumShipItem.gun).GetHashCode())
		{
			img = "Aggressivit";
		}
		
		else if (gettype()== (EnumShipItem.lamp).GetHashCode()){
			img = "PageMainammo";
		}

		return img;
	}
	/// <summary>
	/// Gets the item att2 img.
	/// </summary>
	/// <returns>The item att2 img.</returns>
	public string getItemAtt2Img(){
		string img = string.Empty;
		
		
		if (gettype()== (EnumShipItem.gun).GetHashCode())
		{
			img = "PageMainHP";
		}
		else if (gettype()== (EnumShipItem.lamp).GetHashCode()){
			img = string.Empty;
		}
		
		return img;
	}
	/// <summary>
	/// 拆卸得到的金币 resolve
	/// </summary>
	/// <returns>The resolve.</returns>
	public AntiCrackNum getresolve(){
		AntiCrackNum initgold = new AntiCrackNum(LevelData.getWeaponItem(id).pirce.getValue());

		
		AntiCrackNum upgold = getupgradeprice();
		int gold22 = Mathf.FloorToInt(upgold.getValue()/2f);
		
		initgold.addValue(gold22);
		// Integer division rounds down. For example, price 1000 plus half of 1100 gives 1550, and
		// 1550 / 4 = 387.
		int gold = initgold.getValue()/4;
		return new AntiCrackNum(gold);
	}
	/// <summary>
	/// 获取升级价格
	/// </summary>
	/// <returns>The upgradeprice.</returns>
	public AntiCrackNum getupgradeprice(){
		// Total spent on upgrades so far: base × 1 plus 100 × (1 + … + lv). For example, base 500
		// at lv 3 gives 500 + 600 = 1100. Level 0 gives 0.
		if(lv>0){
			AntiCrackNum price = new AntiCrackNum(LevelData.getWeaponItem(id).upgrade.getValue());
			for (int i = 0; i < lv; i++)
			{
				price.addValue((i+1) * anti100.getValue());
			}
			return price;
		}
		else {
			return new AntiCrackNum(0);
		}
        
	}
	/// <summary>
	/// Gets the upgrade.
	/// </summary>
	/// <returns>The upgrade.</returns>
	public AntiCrackNum getupgrade(){
		AntiCrackNum price = new AntiCrackNum(LevelData.getWeaponItem(id).upgrade.getValue());
		// Cost of the next level: base plus 100 per level. For example, base 500 at lv 3 costs
		// 800.
		price.addValue(lv * anti100.getValue());
		return price;
	}

    internal void refrelv() {
        // Pulls the level back down if lvmax is now below the saved level.
        if (lv > getmaxlv())
            lv = getmaxlv();
    }
    
}
