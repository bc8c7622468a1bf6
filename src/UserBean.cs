/*
 * Holds the player's saved inventory and roster: equipped weapon slots, owned weapons, stacked
 * ship items, unlocked captains and heroes. init builds a starting profile, and refrecaptain later
 * adds captains and free heroes from the definition tables and the current level. Equip slots in
 * ShipItemId hold weapon uids, and the stat getters turn those uids into weapons through
 * getWeaponItems. The "new" hints come from the gap between listcaptain and listoldcaptain, and
 * between ListWeaponItem and listnewweapons. Several mutators save through
 * LocalDataPrefs.gameData.Save, each with its own numeric tag.
 */
using System;
using System.Collections.Generic;



//人的全局信息
public class UserBean : SerializableBean {


    
    /// <summary>
    /// 现在穿候的船长 
    /// </summary>
    public int captainid;//船长的id，
    
    /// <summary>
    /// Four equip slots holding weapon uids; an unfilled slot is null, and RemoveWeapon blanks a
    /// slot to string.Empty instead of shifting the others, so both values mean free.
    /// </summary>
    public string[] ShipItemId = new string[4];//船舱打造的最大数 升级可加   
	public List<WeaponItemBean> ListWeaponItem = new List<WeaponItemBean>();//武器列表 
	public List<ShipItemBean> listShipItem = new List<ShipItemBean>();//战斗船具
	public List<string> listnewweapons = new List<string>();//已经取出的新武器数量
	public List<CaptainBean> listcaptain = new List<CaptainBean>();// 已解锁的池车列表
    public List<int> listoldcaptain = new List<int>();// 已解锁的池车列表
    public List<HeroBean> listheros = new List<HeroBean>();// 已解锁的池车列表

    public UserBean() {
		
	}
	
	/// <summary>
	/// 初始化1级的舰船
	/// </summary>
	public void init(){
		//1级
		string uid = addWeaponItem(1);
		// The starter weapon fills slot 0 and is marked as seen in listnewweapons, so it does not
		// count toward isHaveNewWeapon.
		ShipItemId[0] = uid;

		listnewweapons.Add(uid);

		// When Statics.isHight is set, one weapon of every WeaponDef entry is added to the owned
		// list but not equipped and not marked as seen, so isHaveNewWeapon becomes true whenever
		// the table is non-empty.
		if(Statics.isHight){
			//先用最高级的工具
			for (int i = 0; i < WeaponDef.datas.Count; i++)
			{
				addWeaponItem(WeaponDef.datas[i].id);
			}
		}
		
		// Walks every ship item definition but only creates the 1006 stack used by getRepairItem,
		// with a count of 2; other items get entries later from getShipItemBean or addShipItem.
		for(int i=0;i<ShipItemDef.datas.Count;i++){
			ShipItemBean item = new ShipItemBean();
			item.id = ShipItemDef.datas[i].id;

			if(item.id == 1006){
				//初始化的时候只给两个修理包
				item.num = 2;
				listShipItem.Add(item);
			}

		}
		// Captain 0 starts bought and equipped, and its id also goes into listoldcaptain so
		// getNewCaptainNum does not report it as new.
		CaptainBean bean = new CaptainBean(0);
		bean.isbuy=true;
		listoldcaptain.Add(0);
		listcaptain.Add(bean);
		captainid = 0;

		// Type-3 heroes whose purchase price is 0 are granted as bought; getHaveHeros later lists
		// only bought type-3 heroes.
		for(int i=0;i<HeroDef.datas.Count;i++){
			if(HeroDef.datas[i].type == 3 && HeroDef.datas[i].buyheromoney.getValue()==0){
				HeroBean bean2 = new HeroBean(HeroDef.datas[i].id);
				bean2.isbuy=true;
				listheros.Add(bean2);
			}
		}
	}



    /// <summary>
    /// 刷新新增加了船长
    /// </summary>
    public void refrecaptain() {
        // Each captain with a positive price that is not yet unlocked is added to listcaptain and,
        // through listoldcaptain, treated as already seen; unLockCaptainTypeOfCpid returns -1 for
        // owned ids, so repeated calls add nothing twice.
        for (int i = 0; i < CaptainDef.datas.Count; i++) {

            if (CaptainDef.datas[i].price > 0) {
                int cid = unLockCaptainTypeOfCpid(CaptainDef.datas[i].id);
                if (cid != -1) {
                    listoldcaptain.Add(cid);
                }
			}


		}
        // Level-reward captains are unlocked for each level index below the current level; for
        // example, current level 3 tries level ids 0, 1 and 2. These are not added to
        // listoldcaptain, so they count in getNewCaptainNum.
        int leveid = LocalDataPrefs.gameData.getCurrentLevel();

		for(int i=0;i<leveid;i++){
            
			unLockCaptainType(i);
		}


// Each type-3 zero-price hero gets an entry if listheros has none, and an existing entry that is
// not bought is switched to bought. If there are duplicates, the inner loop keeps the last match.
for(int i=0;i<HeroDef.datas.Count;i++){
HeroDefBean herodefbean = HeroDef.datas[i];
if(herodefbean.type == 3 && herodefbean.buyheromoney.getValue()==0){
HeroBean herobean=null;
for(int j=0;j<listheros.Count;j++){
HeroBean herobean2 = listheros[j];
if(herodefbean.id == listheros[j].heroid){
herobean = herobean2 ;
}
}
if(herobean == null || !herobean.isbuy){
if(herobean==null){
herobean = new HeroBean(herodefbean.id);
listheros.Add(herobean);
}
herobean.isbuy=true;
}
}
}
	}

	

	/// <summary>
	/// 根据id获取特定的工具
	/// </summary>
	/// <param name="id">Identifier.</param>
	public ShipItemBean getShipItemBean( int id) {
		// Uses the last matching entry. When there is none, it creates one without setting num and
		// appends it, so the result is never null and the list can grow as a side effect.
		ShipItemBean tmp=null;
		for (int i = 0; i <listShipItem.Count; i++)
		{
			if (listShipItem[i].id == id)
			{
				tmp = listShipItem[i];
			}
		}
		if (tmp == null)
		{
			tmp = new ShipItemBean();
			tmp.id = id;

			listShipItem.Add(tmp);
		}
		return tmp;
	}
	/// <summary>
	/// Gets the repair item.获取修理包
	/// </summary>
	/// <returns>The repair item.</returns>
	public ShipItemBean getRepairItem() {
		return getShipItemBean(1006);
	}
    /// <summary>
    /// Adds the repair item.增加一个修理包
    /// </summary>
    /// <param name="num">Number.</param>
    public void AddRepairItem(int num) {
        // Adds num to the 1006 stack that getRepairItem reads, using the merge rule in
        // addShipItem.
        addShipItem(1006, num);
    }
    /// <summary>
    /// 修理武器
    /// </summary>
    /// <param name="uid">Uid.</param>
    public void RepairWeapon(string uid) {
		

		for (int i = 0; i < ListWeaponItem.Count; i++)
		{
			if (ListWeaponItem[i].uid == uid)
			{
				break;
			}
		}
	}
    
    
    

    /// <summary>
    /// 增加战斗船上的船具船具除去船具唯一的武器 添加到数目 //ShipItemDef里的
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="num">Number.</param>
    public void addShipItem(int id, int num) {
		// Adds num to the last stack with this id, or appends a new stack that starts at num when
		// no stack exists.
		ShipItemBean tmpitem=null;
		for (int i = 0; i < listShipItem.Count; i++)
		{
			if (listShipItem[i].id == id)
			{
				tmpitem = listShipItem[i];
			}
		}
		if (tmpitem == null)
		{
			tmpitem = new ShipItemBean();
			tmpitem.id = id;
			tmpitem.num = num;
			listShipItem.Add(tmpitem);
		}
		else {
			tmpitem.num += num;
		}
	}
    /// <summary>
    /// 去除特定id的武器
    /// </summary>
    /// <param name="uid">Uid.</param>
    public void RemoveWeapon(string uid) {
		// Clears every slot holding this uid, then removes only the first owned weapon with it;
		// the uid stays in listnewweapons.
		for (int i = 0; i < ShipItemId.Length; i++)
		{
			if (ShipItemId[i] == uid)
			{
				ShipItemId[i] = string.Empty;
			}
		}
		for (int i = 0; i < ListWeaponItem.Count; i++)
		{
			if (uid == ListWeaponItem[i].uid)
			{
				ListWeaponItem.RemoveAt(i);
				break;
			}
		}
	}
    /// <summary>
    /// Gets the weapon item.
    /// </summary>
    /// <returns>The weapon item.</returns>
    /// <param name="uid">Uid.</param>
    public WeaponItemBean getWeaponItem(string uid) {
		// Returns the first owned weapon with this uid, or null when none matches, including for
		// free slot values.
		WeaponItemBean tmpwbean=null;
		for (int i = 0; i < ListWeaponItem.Count; i++)
		{
			if (uid == ListWeaponItem[i].uid)
			{
				tmpwbean = ListWeaponItem[i];
				break;
			}
		}
		return tmpwbean;
	}
    /// <summary>
    /// Determines whether weapon is ing the specified uid.
    /// </summary>
    /// <returns><c>true</c> if weapon is ing the specified uid; otherwise, <c>false</c>.</returns>
    /// <param name="uid">Uid.</param>
    public bool isWeaponIng(string uid) {
		// True only if the uid sits in one of the equip slots; owned but unequipped weapons give
		// false.
		bool tmpbool = false;
		for (int i = 0; i < ShipItemId.Length; i++)
		{
			if (ShipItemId[i] == uid)
			{
				tmpbool = true;
				break;
			}
		}
		return tmpbool;
	}



    /// <summary>
    /// Subs the durability.
    /// </summary>
    public void SubDurability() {
        // Skips free slots, both null and string.Empty, before looking the weapon up.
        for (int i = 0; i < ShipItemId.Length; i++) {
            if (ShipItemId[i] != null && ShipItemId[i] != string.Empty) {
                WeaponItemBean wbean = getWeaponItem(ShipItemId[i]);
                wbean.subDurability();
            }
        }
    }
    public void refreDurability() {
        for (int i = ListWeaponItem.Count - 1; i >= 0; i--) {
        }
    }
    
	/// <summary>
	/// Adds the weapon item.添加一个武器
	/// </summary>
	/// <returns>The weapon item.</returns>
	/// <param name="id">Identifier.</param>
	public string addWeaponItem(int id) {
		// Each weapon gets a fresh Guid in the 32-hex-digit "N" format, so several weapons with
		// the same definition id stay distinct by uid.
		string uidindex = Guid.NewGuid().ToString("N");

		WeaponItemBean tmpwb = new WeaponItemBean(uidindex,id);
		int macid = LevelData.getWeaponItemAtt(id);

		ListWeaponItem.Add(tmpwb);
		return uidindex;

	}
	/// <summary>
	/// Gets the weapon items.
	/// </summary>
	/// <returns>The weapon items.</returns>
	List<WeaponItemBean> getWeaponItems(){
		// Turns each equip slot into its owned weapon and drops slots that are free or whose uid
		// is not in ListWeaponItem; the stat getters below sum over this list.
		List<WeaponItemBean> list = new List<WeaponItemBean>();
		for (int i = 0; i < ShipItemId.Length; i++)
		{
			WeaponItemBean item = getWeaponItem(ShipItemId[i]);
			if (item != null)
			{
				list.Add(item);
			}
		}
		return list;
	}

    /// <summary>
    /// 获取大炮的攻击
    /// </summary>
    /// <returns>The cannon attack.</returns>
    public int getCannonAttack() {
        int attack = 0;
        List<WeaponItemBean> items = getWeaponItems();
        for (int i = 0; i < items.Count; i++) {
            // Only gun-type items count; the enum is compared through GetHashCode, which for an
            // int-backed enum gives its integer value.
            if (items[i].gettype() == (EnumShipItem.gun).GetHashCode()) {
                // Sums getvalue, which is the base attack plus attadd times level, floored; two
                // equipped guns worth 10 and 12 give 22.
                attack = attack + items[i].getvalue();
            }
        }
        return attack;
    }
    public int getCannonNum() {
        int index = 0;
        List<WeaponItemBean> items = getWeaponItems();
        for (int i = 0; i < items.Count; i++) {
            if (items[i].gettype() == (EnumShipItem.gun).GetHashCode()) {
                // Counts equipped gun items themselves; getCannonGunNum sums their ammo instead.
                index++;
            }
        }
        return index;
    }
    /// <summary>
    /// 升级特定的炮弹
    /// </summary>
    /// <param name="uid">Uid.</param>
    internal void LevelupWeapon(string uid,int addlv) {
        WeaponItemBean bean = getWeaponItem(uid);
        // Gold is charged once, at the price for the current level (base upgrade plus lv times
        // 100), before any level is added, however large addlv is. Each addlv step stops at the
        // weapon's maximum level.
        LocalDataPrefs.SubGold(bean.getupgrade(), true);
        for(int i=0;i<addlv;i++)
			bean.addlv();
		LocalDataPrefs.gameData.Save(true,22);
    }
    /// <summary>
    /// 获取所有大炮的数量
    /// </summary>
    /// <returns>The cannon gun number.</returns>
    public int getCannonGunNum() {
        int index = 0;
        List<WeaponItemBean> items = getWeaponItems();
        for (int i = 0; i < items.Count; i++) {
            if (items[i].gettype() == (EnumShipItem.gun).GetHashCode()) {
                // Adds each gun's getgunnum: the definition's gun value minus gunadd times level,
                // floored.
                index = index + items[i].getgunnum();
            }
        }
        return index;
    }

    /// <summary>
    /// 速度 版本1.0暂时搁置
    /// </summary>
    /// <returns>The speed.</returns>
    public int getSpeed() {
        int speed = 1;
        return 0;
    }
    //船护盾
    public int getArmor() {
        int speed = 0;

        List<WeaponItemBean> items = getWeaponItems();
        for (int i = 0; i < items.Count; i++) {
            // Armor items add their getvalue to the shield total; getAddArmor below sums their
            // getaddhp instead.
            if (items[i].gettype() == EnumShipItem.Armor.GetHashCode()) {
                speed = speed + items[i].getvalue();
            }
        }
        return speed;
    }

    public int getAddArmor() {
        int speed = 0;

        List<WeaponItemBean> items = getWeaponItems();
        for (int i = 0; i < items.Count; i++) {
            if (items[i].gettype() == EnumShipItem.Armor.GetHashCode()) {
                speed = speed + items[i].getaddhp();
            }
        }
        return speed;
    }

    /// <summary>
    /// Returns true only the first time a uid is checked and records it, so a second call for the
    /// same uid returns false.
    /// </summary>
    public bool isnewweapon(string uid) {
        bool isexist = listnewweapons.Contains(uid);
        if (!isexist) {
            listnewweapons.Add(uid);
        }
        return !isexist;
    }
    /// <summary>
    /// 是否有新武器
    /// </summary>
    /// <returns><c>true</c>, if new weapon was haved, <c>false</c> otherwise.</returns>
    public bool isHaveNewWeapon() {
        // Compares counts only: true whenever more weapons are owned than uids have been marked
        // seen.
        return listnewweapons.Count < ListWeaponItem.Count;
    }
    /// <summary>
    /// 获得当前船长的类型
    /// </summary>
    /// <returns>The captain type.</returns>
    public int getCaptainType(){
        // -1 means no captain, and it is also returned when LevelData has no definition for the
        // id.
        if (captainid == -1)
            return -1;
        CaptainDefBean cfbean = LevelData.getCaptain(captainid);
        if(cfbean!=null)
            return cfbean.type;
		return -1;
	}

    /// <summary>
    /// 根据关卡解锁新的角色
    /// </summary>
    /// <param name="lvid">level id.</param>
    public int unLockCaptainType(int lvid) {

        // Returns -1 when an owned captain already belongs to this level. Otherwise it adds the
        // level's captain, if one is defined, saves, and returns its id. Reading levelid here
        // needs a definition for every owned capid.
        for (int i = 0; i < listcaptain.Count; i++)
        {
            int capid = listcaptain[i].capid;
            CaptainDefBean bean = LevelData.getCaptain(capid);
            if (bean.levelid.Equals(lvid))
                return -1;
        }
        CaptainDefBean tmp = LevelData.getCaptainForLvid(lvid);
        
        if (tmp != null) {
            CaptainBean cbean = new CaptainBean(tmp.id);
            listcaptain.Add(cbean);
            LocalDataPrefs.gameData.Save(true,23);
            return tmp.id;
        }
        return -1;
    }
    public int unLockCaptainTypeOfCpid(int capid) {

        // Same unlock rule keyed by captain id, but it does not save; refrecaptain relies on the
        // -1 it returns for owned ids.
        for (int i = 0; i < listcaptain.Count; i++)
        {
            int cid = listcaptain[i].capid;
            if (capid.Equals(cid))
                return -1;
        }
        CaptainDefBean tmp = LevelData.getCaptain(capid);

        if (tmp != null) {
            CaptainBean cbean = new CaptainBean(tmp.id);
            listcaptain.Add(cbean);
            return tmp.id;
        }
        return -1;
    }

    public bool isCaptainUnlock(int id) {
		for (int i = 0; i < listcaptain.Count; i++){
			if (listcaptain[i].capid==id){
				return true;
			}
		}
		return false;
	}



    /// <summary>
    /// 添加当前船长
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void setCaptainid(int id) {
        captainid = id;
        LocalDataPrefs.gameData.Save( true ,24);
    }

    /// <summary>
    /// Gets the new captain to hall hint number.
    /// </summary>
    /// <returns>The new captain to hall hint number.</returns>
    public int getNewCaptainNum()
    {
       // Number of unlocked captains not yet shown; refreNewCaptain brings it back to 0.
       return listcaptain.Count - listoldcaptain.Count;
    }

    /// <summary>
    /// 刷新已经进入前台的船长信息
    /// </summary>
    /// <param name="id">Identifier.</param>
    public bool isNewCapatin(int cid) {
        bool b=true;
        for (int i = 0; i < listoldcaptain.Count; i++) {
            if (cid == listoldcaptain[i]) {
                return false;
            }
        }
        return b;
    }
    /// <summary>
    /// 刷新已经进入前台的船长信息
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void refreNewCaptain() {
        // Replaces listoldcaptain with a fresh copy of the current ids instead of appending, which
        // also drops stale or duplicate entries, then saves.
        List<int> list = new List<int>();
        for (int i = 0; i < listcaptain.Count; i++) {
            list.Add(listcaptain[i].capid);
        }
        listoldcaptain = list;
		LocalDataPrefs.gameData.Save( true ,25);
    }





    #region bizhuan

    /// <summary>
    /// 获取技能的值
    /// </summary>
    /// <returns>The skill count.</returns>
    public int getSkillCount()
    {
        int i = 0;
        // The base value comes from the captain definition. For captains 0, 1, 3, 4 and 8 the
        // captain's level is added; for example, skillvalue 5 at level 2 gives 7. Those captains
        // must be in listcaptain, since getCaptainBean returns null otherwise.
        i = LevelData.getCaptain(captainid).skillvalue;
         if (captainid == 0 || captainid == 3 || captainid == 1 || captainid == 8 || captainid == 4)
            i = getCaptainBean(captainid).lv.getValue()+i;
        return i;
    }
    #endregion
    
    
    /// <summary>
    /// 获取船长cpany
    /// </summary>
    /// <returns>The captain bean.</returns>
    /// <param name="capid">Capid.</param>
    public CaptainBean getCaptainBean(int capid) {
        for (int i = 0; i < listcaptain.Count; i++) {
            if (listcaptain[i].capid == capid)
                return listcaptain[i];
        }
        return null;
    }
    /// <summary>
    /// 根据当前的类型获取桦斩ben
    /// </summary>
    /// <returns>The captain bean from type.</returns>
    /// <param name="captype">Captype.</param>
    public CaptainBean getCaptainBeanFromType(int captype) {
        for (int i = 0; i < listcaptain.Count; i++) {
            if (listcaptain[i].getCaptainType() == captype)
                return listcaptain[i];
        }
        return null;
    }

    /// <summary>
    /// 获取当前船长类型cpany
    /// </summary>
    /// <returns>The cur captain bean.</returns>
    public CaptainBean getCurCaptainBean() {
        // Reads the id from LocalDataPrefs.gameData.userbean, not from this instance's captainid.
        return getCaptainBean(LocalDataPrefs.gameData.userbean.captainid);
    }


    /// <summary>
    /// 船长升级
    /// </summary>
    /// <param name="captainid">Captainid.</param>
    public void lvupcaptioan(int captainid){
        // Levels up every entry with this id, not just the first.
        for (int i = 0; i < listcaptain.Count; i++)
        {
            if (listcaptain[i].capid == captainid)
            {
                listcaptain[i].lvup();
            }
        }
    }

    /// <summary>
    /// 购买船长
    /// </summary>
    /// <param name="captainid">Captainid.</param>
    public void buycaptain(int captainid){
        for (int i = 0; i < listcaptain.Count; i++)
        {
            if (listcaptain[i].capid == captainid)
            {
                listcaptain[i].buy();
            }
        }
    }

    /// <summary>
    /// 根据id获取heidein
    /// </summary>
    /// <returns>The hero bean.</returns>
    /// <param name="heroid">Heroid.</param>
    public HeroBean getHeroBean(int heroid){
        // An unknown hero id gets a new entry, appended without setting isbuy and then saved, so
        // the lookup never returns null.
        HeroBean hero=null;
        for (int i = 0; i < listheros .Count; i++){
            if (listheros[i].heroid==heroid){
                hero = listheros[i];
                break;
            }
        }
        if (hero == null)
        {
            hero = new HeroBean(heroid);
            listheros.Add(hero);
			LocalDataPrefs.gameData.Save( true ,26);
        }
        return hero;
    }

    /// <summary>
    /// 获取已经拥有的角色列表
    /// </summary>
    /// <returns>The have heros.</returns>
    public List<HeroBean> getHaveHeros(){
        List<HeroBean> list = new List<HeroBean>();
        for (int i = 0; i < listheros .Count; i++){
            // Keeps heroes whose definition resolves, has type 3, and has been bought.
            if (listheros[i] .getHeroBean()!=null && listheros[i].getHeroBean().type == 3 && listheros[i].isbuy){
                list.Add(listheros[i]);
            }
        }
        return list;
    }
}
