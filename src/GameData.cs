/*
 * Holds one player's saved progress (currency, energy timers, unlocks, task counters, sign-ins,
 * daily cup tallies and purchases) and the rules for changing it. Most mutators update a field and
 * then call Save, which always writes the local slot and, when asked, starts one server upload at
 * a time. Unlock lists come in pairs, a current list and an "old" list, so the difference between
 * them gives the count of unseen unlocks until a refreNew* call copies current into old. Energy
 * regeneration is tracked by starttime and endtime, where starttime only moves forward and endtime
 * is pushed out as energy is spent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData : SerializableBean
{
	public string uuid;

	/// <summary>
	/// One TaskBean per entry of Data.LevelTasks, indexed by level id, built lazily by
	/// getListTaskInfos.
	/// </summary>
	public List<TaskBean> listTaskInfos = new List<TaskBean>();

	public List<CheckBean> listChecks = new List<CheckBean>();

	/// <summary>
	/// Stack counts keyed by ItemBean id; init seeds ids 0, 1 and 2 with 20 each.
	/// </summary>
	public List<ItemBean> listItems = new List<ItemBean>();

	/// <summary>
	/// Materials codes already reported by isUnlockItems; querying a code also records it.
	/// </summary>
	public List<int> listUnlockItems = new List<int>();

	/// <summary>
	/// Ids of guides finished through EndGuide, kept free of duplicates.
	/// </summary>
	public List<int> guids = new List<int>();

	/// <summary>
	/// Unlocked material codes, kept apart from the ItemBean counts in listItems.
	/// </summary>
	public List<int> listitems = new List<int>();

	public List<int> listbuilds = new List<int>();

	public int signdays;

	public int signdayssum;

	public LevelArchives levelArchives = new LevelArchives();

	public int oldPortIndex = 1;

	public int curPortIndex = 1;

	public int PortNum = 1;

	public int unlockWeapon = 1;

	public AntiCrackNum Gold = new AntiCrackNum();

	public AntiCrackNum shipid = new AntiCrackNum(1);

	public List<int> listheros = new List<int>();

	public List<int> listoldheros = new List<int>();

	public List<int> listoldItems = new List<int>();

	public List<int> lisetoldhero = new List<int>();

	public List<int> listoldbuilds = new List<int>();

	public int oldshipid = 1;

	public int curlevelid = 1;

	public int oldLevelIndex = 1;

	public int curlevelidnewshop1 = 1;

	public int curlevelidnewshop2 = 1;

	public AntiCrackNumF Energy = new AntiCrackNumF();

	/// <summary>
	/// Both times use -1 as "never set"; setendtime and addendtime treat any value at or below zero
	/// the same way.
	/// </summary>
	public long starttime = -1L;

	public long endtime = -1L;

	public AntiCrackNum killPirateNum = new AntiCrackNum();

	public AntiCrackNum lvupWeaponNum = new AntiCrackNum();

	public AntiCrackNum EventNum = new AntiCrackNum();

	public AntiCrackNum GoodsNum = new AntiCrackNum();

	public AntiCrackNum killBatteryNum = new AntiCrackNum();

	public AntiCrackNum UseSkillNum = new AntiCrackNum();

	public AntiCrackNum lvupCaptainNum = new AntiCrackNum();

	public AntiCrackNum killBossNum = new AntiCrackNum();

	public AntiCrackNum SailExpLv = new AntiCrackNum();

	public AntiCrackNum ZhenBaoNum = new AntiCrackNum();

	public AntiCrackNum beforePortsNum = new AntiCrackNum();

	public AntiCrackNum beforeGoodsNum = new AntiCrackNum();

	public AntiCrackNum beforekillPirateNum = new AntiCrackNum();

	public AntiCrackNum beforeSailExpLv = new AntiCrackNum();

	public AntiCrackNum beforelvupWeaponNum = new AntiCrackNum();

	public AntiCrackNum beforeEventNum = new AntiCrackNum();

	public AntiCrackNum beforekillBatteryNum = new AntiCrackNum();

	public AntiCrackNum beforeUseSkillNum = new AntiCrackNum();

	public AntiCrackNum beforelvupCaptainNum = new AntiCrackNum();

	public AntiCrackNum beforekillBossNum = new AntiCrackNum();

	public AntiCrackNum beforeshipid = new AntiCrackNum();

	public AntiCrackNum beforeZhenBaoNum = new AntiCrackNum();

	public long videostarttime = -1L;

	public long videoendtime = -1L;

	public List<int> newlistweapons = new List<int>();

	public List<int> listhujias = new List<int>();

	public UserBean userbean = new UserBean();

	public List<int> SignIns = new List<int>();

	public AntiCrackNum HeroCup = new AntiCrackNum();

	/// <summary>
	/// One CupNum per day with the newest day last; getCupObj only ever inspects the last entry.
	/// </summary>
	public List<CupNum> listsadnummaps = new List<CupNum>();

	public List<int> listgameheros = new List<int>();

	public string iosPurchase = string.Empty;

	/// <summary>
	/// Runs parallel to iosPurchases: an id and its receipt string are appended together, so equal
	/// indices belong to the same purchase.
	/// </summary>
	public List<string> iosPurchaseids = new List<string>();

	public List<string> iosPurchases = new List<string>();

	public bool isread;

	public bool isvip;

	public long giftendtime = -1L;

	/// <summary>
	/// Set while an upload started by Save is pending, so further Save(true, ...) calls do not
	/// start a second one.
	/// </summary>
	private bool isgamedataupdate;

	/// <summary>
	/// Fresh-profile setup. Hero 1 goes into both listheros and listoldheros, so the starting hero
	/// never counts as new. Start and end are both set to the current server time, so no
	/// regeneration is pending. Energy starts full at LevelData.getMaxEnergy().
	/// </summary>
	public void init()
	{
		this.Gold = new AntiCrackNum(100);
		this.uuid = LocalDataPrefs.UUID;
		this.userbean = new UserBean();
		this.userbean.init();
		this.levelArchives = new LevelArchives();
		this.initTaskInfo();
		this.listItems.Add(new ItemBean(0, 20));
		this.listItems.Add(new ItemBean(1, 20));
		this.listItems.Add(new ItemBean(2, 20));
		this.listheros.Add(1);
		this.listoldheros.Add(1);
		this.defaultOld();
		this.setStarttime(Tool.currentTimeMillsHttp());
		this.endtime = Tool.currentTimeMillsHttp();
		this.Energy = new AntiCrackNumF((float)LevelData.getMaxEnergy());
		this.HeroCup = new AntiCrackNum(10);
	}

	/// <summary>
	/// Registers the default builds and the food and water materials in both the current and old
	/// lists, so none of them shows as new. The calls go through LocalDataPrefs.gameData and not
	/// through this, so they only reach this object when it is the instance held there.
	/// </summary>
	public void defaultOld()
	{
		LocalDataPrefs.gameData.AddBuild(BuildType.Buildland.GetHashCode());
		LocalDataPrefs.gameData.AddBuild(BuildType.BuildFishs.GetHashCode());
		LocalDataPrefs.gameData.AddBuild(BuildType.Buildrock.GetHashCode());
		LocalDataPrefs.gameData.AddBuild(BuildType.Buildannimal.GetHashCode());
		LocalDataPrefs.gameData.AddBuild(BuildType.BuildWreckage.GetHashCode());
		LocalDataPrefs.gameData.AddBuild(BuildType.BuildFloater.GetHashCode());
		LocalDataPrefs.gameData.AddBuild(BuildType.BuildPirate.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.Buildland.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.BuildFishs.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.Buildrock.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.Buildannimal.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.BuildWreckage.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.BuildFloater.GetHashCode());
		LocalDataPrefs.gameData.AddoldBuild(BuildType.BuildPirate.GetHashCode());
		LocalDataPrefs.gameData.AddListItem(Materials.food.GetHashCode());
		LocalDataPrefs.gameData.AddListItem(Materials.water.GetHashCode());
		LocalDataPrefs.gameData.AddoldListItem(Materials.food.GetHashCode());
		LocalDataPrefs.gameData.AddoldListItem(Materials.water.GetHashCode());
	}

	public LevelArchives getLevelArchives(int strLevelid)
	{
		return this.levelArchives;
	}

	/// <summary>
	/// Appends and does not clear, so it is only called when the list is empty or on a fresh
	/// profile.
	/// </summary>
	private void initTaskInfo()
	{
		for (int i = 0; i < Data.LevelTasks.Length; i++)
		{
			TaskBean taskBean = new TaskBean();
			taskBean.setlevelid(i);
			this.listTaskInfos.Add(taskBean);
		}
	}

	/// <summary>
	/// Rebuilds the task list when it is empty, for example after loading data that held no tasks.
	/// </summary>
	public List<TaskBean> getListTaskInfos()
	{
		if (this.listTaskInfos.Count == 0)
		{
			this.initTaskInfo();
		}
		return this.listTaskInfos;
	}

	/// <summary>
	/// The level id is a direct list index; an id outside the list makes the List indexer throw.
	/// </summary>
	public TaskBean getTaskBean(int levelid)
	{
		return this.getListTaskInfos()[levelid];
	}

	/// <summary>
	/// Reports whether the material was seen before and records it if not. The first call for a
	/// type returns false, and every later call returns true. The list is not saved here.
	/// </summary>
	public bool isUnlockItems(Materials type)
	{
		bool isunlock = false;
		for (int i = 0; i < this.listUnlockItems.Count; i++)
		{
			if (type.GetHashCode() == this.listUnlockItems[i])
			{
				isunlock = true;
			}
		}
		if (!isunlock)
		{
			this.listUnlockItems.Add(type.GetHashCode());
		}
		return isunlock;
	}

	/// <summary>
	/// The local write to "GameData1" happens on every call. The upload runs only when isupdate is
	/// true and no earlier upload is flagged. The flag is cleared in the callback handed to
	/// StartCoroutinenext, not in the upload result, and index is only used in the log line.
	/// </summary>
	public void Save(bool isupdate, int index)
	{
		LocalDataPrefs.SaveGameData(this, "GameData1");
		if (isupdate && !this.isgamedataupdate)
		{
			this.isgamedataupdate = true;
			Debug.Log("有上传的哟" + index);
			HttpUtil.Instance.updateGameData(delegate(HttpError code, string err)
			{
				if (code == HttpError.NoError)
				{
					Debug.Log("上传成功");
				}
				else
				{
					Debug.Log("上传失败");
				}
			}, false, false);
			GameMain.instance.StartCoroutinenext(delegate()
			{
				this.isgamedataupdate = false;
			});
		}
	}

	/// <summary>
	/// Writes the same data to the separate "GameData2" slot, with no upload.
	/// </summary>
	public void Save1()
	{
		LocalDataPrefs.SaveGameData(this, "GameData2");
	}

	public int getGold()
	{
		return this.Gold.getValue();
	}

	/// <summary>
	/// Returns the value of the first entry whose type equals taskid, or 0 when none matches.
	/// </summary>
	public int getTaskPro(int levelid, int taskid)
	{
		List<TaskInfoBean> lists = this.getListTaskInfos()[levelid].lists;
		int result = 0;
		for (int i = 0; i < lists.Count; i++)
		{
			if (taskid == lists[i].type)
			{
				result = lists[i].value;
				break;
			}
		}
		return result;
	}

	public void setTaskPro(int levelid, int taskid, int pro)
	{
	}

	/// <summary>
	/// Sums getap() over every level's TaskBean.
	/// </summary>
	public int getAPValue()
	{
		int ap = 0;
		for (int i = 0; i < this.listTaskInfos.Count; i++)
		{
			ap += this.listTaskInfos[i].getap();
		}
		return ap;
	}

	public int getPrizeBeanNum(int id)
	{
		for (int i = 0; i < this.listItems.Count; i++)
		{
			if (this.listItems[i].id == id)
			{
				return this.listItems[i].num;
			}
		}
		return 0;
	}

	/// <summary>
	/// Maps meat, rum and fish to item ids 0, 1 and 2; any other material keeps id 0. The matching
	/// stack is overwritten, not added to, and saved.
	/// </summary>
	public void setItemNum(Materials type, int num)
	{
		for (int i = 0; i < this.listItems.Count; i++)
		{
			int itemid = 0;
			if (type == Materials.meat)
			{
				itemid = 0;
			}
			else if (type == Materials.rum)
			{
				itemid = 1;
			}
			else if (type == Materials.fish)
			{
				itemid = 2;
			}
			if (this.listItems[i].id == itemid)
			{
				this.listItems[i].num = num;
				this.Save(false, 0);
			}
		}
	}

	public void addItemNum(int id, int num)
	{
		for (int i = 0; i < this.listItems.Count; i++)
		{
			if (this.listItems[i].id == id)
			{
				this.listItems[i].num += num;
				this.Save(false, 0);
			}
		}
	}

	public List<ItemBean> getlistItems()
	{
		return this.listItems;
	}

	/// <summary>
	/// Guide membership is a linear scan, which keeps guids order-preserving and duplicate-free
	/// together with EndGuide.
	/// </summary>
	public bool isGuideEnd(int gid)
	{
		bool result = false;
		for (int i = 0; i < this.guids.Count; i++)
		{
			if (this.guids[i] == gid)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Saves even when the guide was already recorded.
	/// </summary>
	public void EndGuide(int gid)
	{
		bool isended = false;
		for (int i = 0; i < this.guids.Count; i++)
		{
			if (this.guids[i] == gid)
			{
				isended = true;
				break;
			}
		}
		if (!isended)
		{
			this.guids.Add(gid);
		}
		this.Save(false, 0);
	}

	/// <summary>
	/// Compares by string, so AddListItem converts its int id with ToString before the check.
	/// </summary>
	public bool isListItemOk(string id)
	{
		for (int i = 0; i < this.listitems.Count; i++)
		{
			if (id == this.listitems[i].ToString())
			{
				return true;
			}
		}
		return false;
	}

	public bool isListBuildOk(int id)
	{
		for (int i = 0; i < this.listbuilds.Count; i++)
		{
			if (id == this.listbuilds[i])
			{
				return true;
			}
		}
		return false;
	}

	public void AddListItem(int id)
	{
		if (!this.isListItemOk(id.ToString()))
		{
			this.listitems.Add(id);
			this.Save(false, 0);
		}
	}

	public void AddoldListItem(int id)
	{
		for (int i = 0; i < this.listoldItems.Count; i++)
		{
			if (this.listoldItems[i] == id)
			{
				return;
			}
		}
		this.listoldItems.Add(id);
		this.Save(false, 0);
	}

	/// <summary>
	/// Ids 12 and 20 are always added together as a pair. Adding either one makes isListBuildOk
	/// true for both, so the pair is never duplicated.
	/// </summary>
	public void AddBuild(int id)
	{
		if (this.isListBuildOk(id))
		{
			return;
		}
		if (id == 12 || id == 20)
		{
			this.listbuilds.Add(12);
			this.listbuilds.Add(20);
		}
		else
		{
			this.listbuilds.Add(id);
		}
		this.Save(false, 0);
	}

	/// <summary>
	/// Applies the same 12/20 pairing to the old list, so the difference counted by getNewBuildNum
	/// stays consistent.
	/// </summary>
	public void AddoldBuild(int id)
	{
		for (int i = 0; i < this.listoldbuilds.Count; i++)
		{
			if (this.listoldbuilds[i] == id)
			{
				return;
			}
		}
		if (id == 12 || id == 20)
		{
			this.listoldbuilds.Add(12);
			this.listoldbuilds.Add(20);
		}
		else
		{
			this.listoldbuilds.Add(id);
		}
		this.Save(false, 0);
	}

	public int getCurrentLevel()
	{
		return this.curlevelid;
	}

	/// <summary>
	/// Saves with upload requested, unlike most setters here.
	/// </summary>
	public void setLevelid(int lvid)
	{
		this.curlevelid = lvid;
		this.Save(true, 1);
	}

	/// <summary>
	/// Ship id only ratchets upward; a lower or equal sid is ignored and not saved.
	/// </summary>
	public void setshipid(int sid)
	{
		if (sid > this.shipid.getValue())
		{
			this.shipid.setValue(sid);
			this.Save(false, 0);
		}
	}

	public void addListHeros(int id)
	{
		for (int i = 0; i < this.listheros.Count; i++)
		{
			if (this.listheros[i] == id)
			{
				return;
			}
		}
		this.listheros.Add(id);
		this.Save(false, 0);
	}

	/// <summary>
	/// Counts of unseen unlocks: for example, listheros [1,3,4] against listoldheros [1] gives 2.
	/// The refreNew* methods reset these to zero.
	/// </summary>
	public int getNewHerosNum()
	{
		return this.listheros.Count - this.listoldheros.Count;
	}

	public int getNewBuildNum()
	{
		return this.listbuilds.Count - this.listoldbuilds.Count;
	}

	/// <summary>
	/// Ships are tracked as a highest id, so new ships are ids above oldshipid: shipid 4 with
	/// oldshipid 2 gives 2.
	/// </summary>
	public int getNewShipNum()
	{
		return this.shipid.getValue() - this.oldshipid;
	}

	public int getNewItemNum()
	{
		return this.listitems.Count - this.listoldItems.Count;
	}

	public bool isNewHero(int id)
	{
		for (int i = 0; i < this.listoldheros.Count; i++)
		{
			if (id == this.listoldheros[i])
			{
				return false;
			}
		}
		return true;
	}

	public bool isNewBuild(int id)
	{
		for (int i = 0; i < this.listoldbuilds.Count; i++)
		{
			if (id == this.listoldbuilds[i])
			{
				return false;
			}
		}
		return true;
	}

	public bool isNewItem(int id)
	{
		for (int i = 0; i < this.listoldItems.Count; i++)
		{
			if (id == this.listoldItems[i])
			{
				return false;
			}
		}
		return true;
	}

	public bool isNewShip(int sid)
	{
		return sid > this.oldshipid;
	}

	/// <summary>
	/// Copies the list rather than aliasing it, so later additions to listitems show as new again.
	/// </summary>
	public void refreNewItem()
	{
		this.listoldItems = new List<int>(this.listitems);
		this.Save(false, 0);
	}

	public void refreNewship()
	{
		this.oldshipid = this.shipid.getValue();
		this.Save(false, 0);
	}

	public void refreNewhero()
	{
		this.listoldheros = new List<int>(this.listheros);
		this.Save(false, 0);
	}

	public void refreNewBuild()
	{
		this.listoldbuilds = new List<int>(this.listbuilds);
		this.Save(false, 0);
	}

	public float getEnergy()
	{
		return this.Energy.getValue();
	}

	/// <summary>
	/// Does nothing at zero energy. Above the maximum (overfilled), energy is spent without
	/// touching the timers. Otherwise the start time is refreshed, and if the spend drops energy
	/// below the maximum, one regeneration period is added to endtime. For example, with a max of 5
	/// and energy of 5, energy becomes 4 and endtime is extended.
	/// </summary>
	public void subEnergy()
	{
		if (this.Energy.getIntValue() <= 0)
		{
			return;
		}
		if (this.Energy.getIntValue() > LevelData.getMaxEnergy())
		{
			this.Energy.subValue(1f);
			this.Save(false, 0);
			return;
		}
		this.setStarttime(Tool.currentTimeMillsHttp());
		this.Energy.subValue(1f);
		if (this.Energy.getIntValue() < LevelData.getMaxEnergy())
		{
			this.setendtime(LevelData.getAddEnergyTime());
		}
		this.Save(false, 0);
	}

	/// <summary>
	/// Keeps starttime monotonic, so a current time earlier than the stored one cannot rewind the
	/// timer.
	/// </summary>
	public void setStarttime(long ltime)
	{
		if (ltime > this.starttime)
		{
			this.starttime = ltime;
		}
	}

	/// <summary>
	/// First refreshes starttime to now. An unset or already passed endtime is then pulled up to
	/// now, and the period is added to it. For example, start 1000 and end 1500 with addtime 300
	/// gives 1800, while an end of 800 is first raised to 1000 and becomes 1300.
	/// </summary>
	public void setendtime(long addtime)
	{
		this.setStarttime(Tool.currentTimeMillsHttp());
		if (this.endtime <= 0L || this.starttime >= this.endtime)
		{
			this.endtime = this.starttime;
		}
		long num = this.endtime - this.starttime;
		this.endtime = this.starttime + num + addtime;
		GameMain.instance.printlog("结束时间；" + this.endtime);
	}

	/// <summary>
	/// Refreshes starttime to now and raises endtime to it when it is unset or already passed,
	/// adding no time. AddEnergy calls this after refilling.
	/// </summary>
	public void addendtime()
	{
		this.setStarttime(Tool.currentTimeMillsHttp());
		if (this.endtime <= 0L || this.starttime >= this.endtime)
		{
			this.endtime = this.starttime;
		}
		long num = this.endtime - this.starttime;
		this.endtime = this.starttime + num;
		if (this.endtime <= 0L || this.starttime >= this.endtime)
		{
			this.endtime = this.starttime;
		}
	}

	/// <summary>
	/// Moves endtime earlier with no clamping; addendtime or setendtime will later raise a passed
	/// endtime back to the current time.
	/// </summary>
	public void subEndTime(long addtime)
	{
		this.endtime -= addtime;
	}

	public void AddEnergy(int aenergy)
	{
		this.Energy.addValue(aenergy);
		this.addendtime();
		EventUtil.Instance.RefreEneryEvent();
		this.Save(false, 0);
	}

	public bool isNewUnlockWeapon(int weapon)
	{
		return !this.newlistweapons.Contains(weapon);
	}

	public void addNewUnlockWeapon(int wid)
	{
		if (this.isNewUnlockWeapon(wid))
		{
			this.newlistweapons.Add(wid);
			this.Save(false, 0);
		}
	}

	public int getCurPortIndex()
	{
		return this.curPortIndex;
	}

	/// <summary>
	/// Walks the port types up to curPortIndex, stopping five entries before the end of the list.
	/// Each index whose next type is 2 adds 1 to levelid, and each index of type 1 or 2 adds 1
	/// more. For example, with types 0,2,1,... and curPortIndex 1: index 0 adds 1 because the next
	/// type is 2, and index 1 (type 2) adds 1, giving 3.
	/// </summary>
	public int getPortLevelid()
	{
		List<int> portTypes = LevelData.getPortTypes(100);
		int stopcount = 1;
		int levelid = 1;
		List<int> portlevelids = new List<int>();
		List<int> portstopcounts = new List<int>();
		for (int i = 0; i < portTypes.Count - 5; i++)
		{
			if (i == 0)
			{
				portlevelids.Add(levelid);
				portstopcounts.Add(stopcount);
			}
			if (i <= this.curPortIndex)
			{
				if (i + 1 < portTypes.Count && portTypes[i + 1] == 2)
				{
					levelid++;
				}
				if (portTypes[i] == 1 || portTypes[i] == 2)
				{
					levelid++;
					stopcount++;
				}
				if (portTypes[i] == 2)
				{
					portlevelids.Add(levelid);
					portstopcounts.Add(stopcount);
				}
			}
		}
		return levelid;
	}

	/// <summary>
	/// Only a higher index is accepted. PortNum becomes 1 plus the number of type-2 ports reached
	/// by the same walk as getPortLevelid: types 0,2,1,... with index 1 give PortNum 2. When
	/// Statics.isHight is set, the walk covers every port in range, while curPortIndex still stores
	/// the requested index.
	/// </summary>
	public void setCurPortIndex(int portindex)
	{
		if (this.curPortIndex < portindex)
		{
			this.curPortIndex = portindex;
			List<int> portTypes = LevelData.getPortTypes(100);
			if (Statics.isHight)
			{
				portindex = portTypes.Count;
			}
			int stopcount = 1;
			int levelid = 1;
			List<int> portlevelids = new List<int>();
			List<int> portstopcounts = new List<int>();
			for (int i = 0; i < portTypes.Count - 5; i++)
			{
				if (i == 0)
				{
					portlevelids.Add(levelid);
					portstopcounts.Add(stopcount);
				}
				if (i <= portindex)
				{
					if (i + 1 < portTypes.Count && portTypes[i + 1] == 2)
					{
						levelid++;
					}
					if (portTypes[i] == 1 || portTypes[i] == 2)
					{
						levelid++;
						stopcount++;
					}
					if (portTypes[i] == 2)
					{
						portlevelids.Add(levelid);
						portstopcounts.Add(stopcount);
					}
				}
			}
			this.PortNum = portlevelids.Count;
			this.Save(false, 0);
		}
	}

	/// <summary>
	/// These counters change without saving; they are persisted by the next Save from another call.
	/// </summary>
	public void addKillPirateNum()
	{
		this.killPirateNum.addValue(1);
	}

	public void addLvupWeaponNum()
	{
		this.lvupWeaponNum.addValue(1);
	}

	public void addEventNum()
	{
		this.EventNum.addValue(1);
	}

	public void addGoodsNum(int value)
	{
		this.GoodsNum.addValue(value);
	}

	public void addZhenBaoNum(int value)
	{
		this.ZhenBaoNum.addValue(value);
	}

	public void addkillBatteryNum()
	{
		this.killBatteryNum.addValue(1);
	}

	public void addUseSkillNum()
	{
		this.UseSkillNum.addValue(1);
	}

	public void addPortsNum()
	{
	}

	public void addlvupCaptainNum()
	{
		this.lvupCaptainNum.addValue(1);
	}

	public void setkillBossNum(int num)
	{
		this.killBossNum.setValue(num);
	}

	/// <summary>
	/// Keeps the highest level seen, so lower values are ignored.
	/// </summary>
	public void setSailExpLv(int sailExpLv)
	{
		if (sailExpLv > this.SailExpLv.getValue())
		{
			this.SailExpLv.setValue(sailExpLv);
		}
	}

	/// <summary>
	/// Type codes 1 to 12 select the snapshot counter paired with the live counter of the same code
	/// in getCurTaskPro. An unknown code yields a new zero value.
	/// </summary>
	public AntiCrackNum getTaskPro(int type)
	{
		if (type == 1)
		{
			return this.beforePortsNum;
		}
		if (type == 2)
		{
			return this.beforeGoodsNum;
		}
		if (type == 3)
		{
			return this.beforekillPirateNum;
		}
		if (type == 4)
		{
			return this.beforeSailExpLv;
		}
		if (type == 5)
		{
			return this.beforelvupWeaponNum;
		}
		if (type == 6)
		{
			return this.beforeEventNum;
		}
		if (type == 7)
		{
			return this.beforekillBatteryNum;
		}
		if (type == 8)
		{
			return this.beforeUseSkillNum;
		}
		if (type == 9)
		{
			return this.beforelvupCaptainNum;
		}
		if (type == 10)
		{
			return this.beforekillBossNum;
		}
		if (type == 11)
		{
			return this.beforeshipid;
		}
		if (type == 12)
		{
			return this.beforeZhenBaoNum;
		}
		return new AntiCrackNum(0);
	}

	/// <summary>
	/// Type 1 wraps PortNum in a new object because ports are kept as a plain int; the other codes
	/// return the stored counters themselves.
	/// </summary>
	public AntiCrackNum getCurTaskPro(int type)
	{
		if (type == 1)
		{
			return new AntiCrackNum(this.PortNum);
		}
		if (type == 2)
		{
			return this.GoodsNum;
		}
		if (type == 3)
		{
			return this.killPirateNum;
		}
		if (type == 4)
		{
			return this.SailExpLv;
		}
		if (type == 5)
		{
			return this.lvupWeaponNum;
		}
		if (type == 6)
		{
			return this.EventNum;
		}
		if (type == 7)
		{
			return this.killBatteryNum;
		}
		if (type == 8)
		{
			return this.UseSkillNum;
		}
		if (type == 9)
		{
			return this.lvupCaptainNum;
		}
		if (type == 10)
		{
			return this.killBossNum;
		}
		if (type == 11)
		{
			return this.shipid;
		}
		if (type == 12)
		{
			return this.ZhenBaoNum;
		}
		return new AntiCrackNum(0);
	}

	/// <summary>
	/// Copies the value through setValue(getValue()) instead of storing taskpro, so the snapshot is
	/// separate from the live counter it came from. Unknown codes are ignored.
	/// </summary>
	public void setTaskBeforePro(int type, AntiCrackNum taskpro)
	{
		if (type == 1)
		{
			this.beforePortsNum.setValue(taskpro.getValue());
		}
		else if (type == 2)
		{
			this.beforeGoodsNum.setValue(taskpro.getValue());
		}
		else if (type == 3)
		{
			this.beforekillPirateNum.setValue(taskpro.getValue());
		}
		else if (type == 4)
		{
			this.beforeSailExpLv.setValue(taskpro.getValue());
		}
		else if (type == 5)
		{
			this.beforelvupWeaponNum.setValue(taskpro.getValue());
		}
		else if (type == 6)
		{
			this.beforeEventNum.setValue(taskpro.getValue());
		}
		else if (type == 7)
		{
			this.beforekillBatteryNum.setValue(taskpro.getValue());
		}
		else if (type == 8)
		{
			this.beforeUseSkillNum.setValue(taskpro.getValue());
		}
		else if (type == 9)
		{
			this.beforelvupCaptainNum.setValue(taskpro.getValue());
		}
		else if (type == 10)
		{
			this.beforekillBossNum.setValue(taskpro.getValue());
		}
		else if (type == 11)
		{
			this.beforeshipid.setValue(taskpro.getValue());
		}
		else if (type == 12)
		{
			this.beforeZhenBaoNum.setValue(taskpro.getValue());
		}
	}

	public void setstartvideotime(long time)
	{
		if (time > this.videostarttime)
		{
			this.videostarttime = time;
		}
	}

	/// <summary>
	/// The end is set to the stored start time (the later of the old start and now) plus time, then
	/// saved.
	/// </summary>
	public void setvideotimeend(long time)
	{
		this.setstartvideotime(Tool.currentTimeMillsHttp());
		if (this.videoendtime <= 0L || this.videostarttime >= this.videoendtime)
		{
			this.videoendtime = this.videostarttime;
		}
		this.videoendtime = this.videostarttime + time;
		this.Save(false, 0);
	}

	/// <summary>
	/// Like isUnlockItems, this records wid on its first query and returns false once, then true;
	/// it does not save.
	/// </summary>
	public bool isUnlockHujia(int wid)
	{
		if (this.listhujias.Contains(wid))
		{
			return true;
		}
		this.listhujias.Add(wid);
		return false;
	}

	/// <summary>
	/// Builds the upload payload from plain values read out of the counters; the userbean lists are
	/// passed in as they are.
	/// </summary>
	public HttpUserData toHttpUserData()
	{
		return new HttpUserData
		{
			Gold = this.getGold(),
			shipid = this.shipid.getValue(),
			curPortIndex = this.curPortIndex,
			PortNum = this.PortNum,
			curlevelid = this.curlevelid,
			captainid = this.userbean.captainid,
			ShipItemId = this.userbean.ShipItemId,
			ListWeaponItem = this.userbean.ListWeaponItem,
			listShipItem = this.userbean.listShipItem,
			listcaptain = this.userbean.listcaptain,
			killPirateNum = this.killPirateNum.getValue(),
			lvupWeaponNum = this.lvupWeaponNum.getValue(),
			EventNum = this.EventNum.getValue(),
			GoodsNum = this.GoodsNum.getValue(),
			killBatteryNum = this.killBatteryNum.getValue(),
			UseSkillNum = this.UseSkillNum.getValue(),
			lvupCaptainNum = this.lvupCaptainNum.getValue(),
			killBossNum = this.killBossNum.getValue(),
			SailExpLv = this.SailExpLv.getValue(),
			ZhenBaoNum = this.ZhenBaoNum.getValue(),
			beforePortsNum = this.beforePortsNum.getValue(),
			beforeGoodsNum = this.beforeGoodsNum.getValue(),
			beforekillPirateNum = this.beforekillPirateNum.getValue(),
			beforeSailExpLv = this.beforeSailExpLv.getValue(),
			beforelvupWeaponNum = this.beforelvupWeaponNum.getValue(),
			beforeEventNum = this.beforeEventNum.getValue(),
			beforekillBatteryNum = this.beforekillBatteryNum.getValue(),
			beforeUseSkillNum = this.beforeUseSkillNum.getValue(),
			beforelvupCaptainNum = this.beforelvupCaptainNum.getValue(),
			beforekillBossNum = this.beforekillBossNum.getValue(),
			beforeshipid = this.beforeshipid.getValue(),
			beforeZhenBaoNum = this.beforeZhenBaoNum.getValue()
		};
	}

	public string getUserDataBytes()
	{
		return Tool.bytestostring(this.getData());
	}

	/// <summary>
	/// An empty string skips the read and leaves isread unchanged, but the current data is still
	/// saved.
	/// </summary>
	public void setByteData(string strbyte)
	{
		if (strbyte != string.Empty)
		{
			this.read(Tool.getbytes(strbyte));
			this.isread = true;
		}
		this.Save(false, 0);
	}

	/// <summary>
	/// Day keys are Year*1000 + DayOfYear; DayOfYear never exceeds 366, so each calendar day gets a
	/// unique key, for example year Y, day 45 becomes Y*1000+45.
	/// </summary>
	public bool isSignIn()
	{
		DateTime dataTime = new Date(Tool.currentTimeMillsHttp()).dataTime;
		return this.SignIns.Contains(dataTime.Year * 1000 + dataTime.DayOfYear);
	}

	/// <summary>
	/// Counts at most once per day key. signdays cycles through the sign-in table: with 7 entries
	/// and a running total of 8, it is 1.
	/// </summary>
	public bool signIn()
	{
		DateTime dataTime = new Date(Tool.currentTimeMillsHttp()).dataTime;
		int day = dataTime.Year * 1000 + dataTime.DayOfYear;
		if (!this.SignIns.Contains(day))
		{
			this.signdayssum++;
			this.signdays = this.signdayssum % SignInDef.datas.Count;
			this.SignIns.Add(day);
			this.Save(true, 2);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unless issigin is set, the amount also goes into today's daily tally, which isCanAddCup
	/// checks. With isupdate false, nothing is saved here.
	/// </summary>
	public void addHeroCup(AntiCrackNum value, bool isani = true, bool issigin = false, bool isupdate = true)
	{
		if (!issigin)
		{
			LocalDataPrefs.gameData.addDayCupNum(value.getValue());
		}
		this.HeroCup.addValue(value.getValue());
		if (isani)
		{
			EventUtil.Instance.RefreHeroGoldEvent();
		}
		if (isupdate)
		{
			this.Save(true, 3);
		}
	}

	public void subHeroCup(AntiCrackNum value, bool isani = true)
	{
		this.HeroCup.subValue(value.getValue());
		if (isani)
		{
			EventUtil.Instance.RefreHeroGoldEvent();
		}
		this.Save(true, 4);
	}

	public int getAdAddCupNum()
	{
		return this.getCupObj().num;
	}

	/// <summary>
	/// Reuses the last entry only if it belongs to today; otherwise it appends a new zero entry for
	/// today and saves, so the list grows by one entry per day in which it is used.
	/// </summary>
	private CupNum getCupObj()
	{
		DateTime dataTime = new Date(Tool.currentTimeMillsHttp()).dataTime;
		int day = dataTime.Year * 1000 + dataTime.DayOfYear;
		CupNum cupNum = null;
		if (this.listsadnummaps.Count > 0)
		{
			CupNum cupNum2 = this.listsadnummaps[this.listsadnummaps.Count - 1];
			if (cupNum2.day == day)
			{
				cupNum = cupNum2;
			}
		}
		if (cupNum == null)
		{
			cupNum = new CupNum();
			cupNum.day = day;
			this.listsadnummaps.Add(cupNum);
			this.Save(false, 0);
		}
		return cupNum;
	}

	/// <summary>
	/// The entry is removed and re-added so it stays last, which keeps it visible to getCupObj. It
	/// is not saved here.
	/// </summary>
	public void addDayCupNum(int cupnum)
	{
		CupNum cupObj = this.getCupObj();
		this.listsadnummaps.Remove(cupObj);
		cupObj.num += cupnum;
		this.listsadnummaps.Add(cupObj);
	}

	/// <summary>
	/// Allows cups to be added while today's tally is below 10.
	/// </summary>
	public bool isCanAddCup()
	{
		return this.getCupObj().num < 10;
	}

	public void AddGameHeroBean(int heroid)
	{
		if (!this.listgameheros.Contains(heroid))
		{
			this.listgameheros.Add(heroid);
			this.Save(false, 0);
		}
	}

	/// <summary>
	/// The id and receipt are recorded only once, but the product grant below runs on every call
	/// with a matching id. Index 0 of PlatformTools.kProducts sets VIP, index 1 calls
	/// buycaptain(5), and index 2 does both.
	/// </summary>
	public void setiosPurchase(string pid, string strios)
	{
		if (!this.iosPurchaseids.Contains(pid))
		{
			this.iosPurchaseids.Add(pid);
			this.iosPurchases.Add(strios);
		}
		for (int i = 0; i < PlatformTools.kProducts.Length; i++)
		{
			if (pid == PlatformTools.kProducts[i])
			{
				if (i == 0)
				{
					this.setvip();
					this.Save(false, 0);
				}
				else if (i == 1)
				{
					this.userbean.buycaptain(5);
					this.Save(false, 0);
				}
				else if (i == 2)
				{
					this.userbean.buycaptain(5);
					this.setvip();
					this.Save(false, 0);
				}
			}
		}
	}

	/// <summary>
	/// Saves with upload requested.
	/// </summary>
	public void setvip()
	{
		this.isvip = true;
		this.Save(true, 8);
	}

	/// <summary>
	/// Sets the gift deadline only once, while it is still -1; it does not save.
	/// </summary>
	public void setGiftEndTime()
	{
		if (this.giftendtime == -1L)
		{
			long num = Tool.currentTimeMillsHttp();
			this.giftendtime = num + LevelData.getAddGiftTime();
		}
	}
}
