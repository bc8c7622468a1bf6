/*
 * Keeps the game's local settings and flags in PlayerPrefs and lazily loads the GameData and
 * GamePro archives, caching them in static fields. Each small pair of getters and setters maps
 * onto one PlayerPrefs key, and a missing key reads as 0 or an empty string. So most flags start
 * from the value 0, and the boolean sound and rating flags treat 0 as "on". The first access to
 * gameData or gamePro reads its archive through DataBase with anti-crack enabled, or builds and
 * saves a new one. After that, every caller shares that one cached instance.
 */
using System;
using UnityEngine;

public class LocalDataPrefs
{
    #region common
    private const string ismusic="Music";
    private const string issound="Sound";
    private const string uuidkey="uuidkey";
    private const string strTest="DebugTest";
    private const string DebugTestTheme="DebugTestTheme";
    private const string DebugTestBoss = "DebugTestBoss";
    private const string strTestNum = "DebugTestNum";
    private const string strLevelTest="level";
    private const string strtChapterTest="chapter";
    private const string strTestGoods="testgoods";
    private const string strGuide="strGuide";
    private const string strGuide10000 = "strGuide10000";
    private const string strLan="strLan";
    /// 国籍
    public static string Country = string.Empty;
	private const string strb="C";
	private const string strname="strName";
	private const string isokpingjia="isokpingjia1";
	private const string isokpingjia1="isokpingjia2";
	private const string strswitchnum="switchnum";
	private const string adtype="adtype";
	private const string bug4="isbug5";
	private const string bug3 = "isbug3";
	private const string bug7 = "isbug7";
	private const string strban="strban";
	public static int  switchnum()
	{
		return ReadInt(strswitchnum);
	}
	/// <summary>
	/// The counter is capped at 50: a stored 49 becomes 50, and a stored 50 stays at 50.
	/// </summary>
	public static void addswich()
	{
		var s =ReadInt(strswitchnum);
		s++;
		if(s>50)
		{
			s=50;
		}
		SaveInt(strswitchnum,s);
	}
	public static void  setbug4()
	{
		SaveInt(bug4,1);
	}
	public static int getbug4()
	{
		return ReadInt(bug4);
	}

	public static void  setbug3()
	{
		SaveInt(bug3,1);
	}
	public static int getbug3()
	{
		return ReadInt(bug3);
	}

	public static void  setbug7()
	{
		SaveInt(bug7,1);
	}
	public static int getbug7()
	{
		return ReadInt(bug7);
	}

	#endregion
	#region  public static
	private static GameData gamedata;
    public static GamePro gamepro;
    private static User user;
    public static CountryInfo countryinfo;
    private static VersionInfo versionInfo;
    public static TimeBean timebean;
     public static long httptime;
    #endregion
    public LocalDataPrefs()
    {
       
    }
	
    #region 保存数据
    /// <summary>
    /// Each save helper calls PlayerPrefs.Save right after the Set call, so every single write is
    /// flushed to storage at once.
    /// </summary>
    static void SaveString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    static void SaveInt(string key,int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    static void SaveFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 重置新手引导
    /// </summary>
    internal static void resetguide()
    {
        SaveInt(strGuide, 0);
    }
    #endregion
    #region 读取数据

    /// <summary>
    /// The read helpers return a default when the key is absent: an empty string for strings and 0
    /// for numbers. Callers can't tell "never set" apart from a stored default, and getLan checks
    /// HasKey itself for that reason.
    /// </summary>
    static string ReadString(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            return string.Empty;
        }
    }

    static int ReadInt(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }

    static float ReadFloat(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        else
        {
            return 0;
        }
    }
    #endregion
    #region Public

    #region Common

    //是否播放声音
    public static bool isMusic
    {
        get
        {
            // The flag is stored inverted: 0 means enabled, so a fresh install with no key plays
            // music. The setter writes 0 for true and 1 for false.
            return ReadInt(ismusic) == 0 ? true : false;
        }
        set
        {
            int val = value ? 0 : 1;
            SaveInt(ismusic, val);
        }
    }
    public static string getbanstr()
    {
        return ReadString(strban);
    }public static void setbanstr(string str)
    {
         SaveString(strban, str);
    }
    //是否播放声音
    public static bool isSound
    {
        get
        {
            return ReadInt(issound) == 0 ? true : false;
        }
        set
        {
            int val = value ? 0 : 1;
            SaveInt(issound, val);
        }
    }
    
    //获得UUID
    public static string UUID
    {
        get
        {
            // The first read creates a 32-hex-digit GUID without dashes and stores it. Every later
            // read returns the stored value. Both paths add the suffix "A", so the stored text and
            // the returned text always differ by that character.
            if (ReadString(uuidkey) == string.Empty)
            {
                string uuid = Guid.NewGuid().ToString("N");
                SaveString(uuidkey, uuid);
                return uuid+"A";
            }
            else
            {
                return ReadString(uuidkey)+"A";
            }
        }
    }
    //清除数据
    void clearData(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    public static int getGlod()
    {
        return gameData.getGold();
    }

    
    /// <summary>
    /// Adds the amount to the cached GameData. It can fire the gold refresh event and then saves
    /// the archive. Pass false for isrefreevent to skip the event, for example when batching
    /// several changes.
    /// </summary>
    public static void AddGold(AntiCrackNum value,bool isrefreevent=true)
    {
        gameData.Gold.addValue(value.getValue());
        if (isrefreevent)
        {
            EventUtil.Instance.RefreGoldEvent();
        }
        gameData.Save(true,9);
    }
    public static void SubGold(AntiCrackNum value, bool isrefreevent = true)
    {
		// Zero and negative amounts are ignored. A positive amount is added as its negative, so 30
		// lowers gold by 30.
		if(value.getValue()<=0)
		{
			return;
		}
        gameData.Gold.addValue(value.getValue() * -1);
        if (isrefreevent)
        {
            EventUtil.Instance.RefreGoldEvent();
        }
        gameData.Save(true,10);
    }
    internal static bool isGuide()
    {
        return ReadInt(strGuide) == 1;
    }
    public static void SaveGuide()
    {
        SaveInt(strGuide, 1);
    }
    internal static bool isGuide10000()
    {
        return ReadInt(strGuide10000) == 1;
    }
    public static void SaveGuide10000()
    {
        SaveInt(strGuide10000, 1);
    }
   
    /// <summary>
    /// On first access an existing archive is read and then adjusted. Reading UUID first makes sure
    /// the device id key exists. Then defaultOld runs, then each weapon's refrelv, then
    /// refrecaptain. With no archive, a new GameData is initialised and written straight to
    /// "GameData1".
    /// </summary>
    public static GameData gameData
    {
        get
        {
            if (gamedata ==null)
            {
				DataBase db = new DataBase(Statics.mainArchivePath, "GameData1");
                db.setAntiCrack(true);
                if (db.exists())
                {
                    gamedata = new GameData();
                    gamedata.read(db.getCrackedInputStream());
					//当读取数据的时候，对数据进行一些赋值的情况
					string uuid = UUID;
					gamedata.defaultOld();
					for(int i=0;i< gamedata.userbean.ListWeaponItem.Count;i++)
					{
						gamedata.userbean.ListWeaponItem[i].refrelv();
					}
					gamedata.userbean.refrecaptain();
                }
                else
                {
                    gamedata = new GameData();
                    gamedata.init();
                    LocalDataPrefs.SaveGameData(gamedata);
                }
            }
            return gamedata;
        }
    }

    public static void setadtype(int type)
    {
        SaveInt(adtype, type);
    }
    public static int getadtype()
    {
        return ReadInt(adtype);
    }

    public static void SaveGameData(SerializableBean data, string filename= "GameData1")
    {
		DataBase db=new DataBase(Statics.mainArchivePath, filename);
        db.setAntiCrack(true);
        db.putByteArray(data.getData());
        db.storeRec();
    }

    /// <summary>
    /// Keys are built as index plus a fixed middle plus the suffix "C", so index "3" uses the key
    /// "3DebugTestThemeC". The boss pair builds its keys the same way but stores strings.
    /// </summary>
    public static void SaveTheme(string index,int str)
    {
        SaveInt(index + DebugTestTheme+ strb, str);
    }

    public static int readThemeNum(string index)
    {
        return ReadInt(index + DebugTestTheme + strb);
    }
    public static void SaveBossNum(string index, string str)
    {
        SaveString(index + DebugTestBoss + strb, str);
    }

    public static string readBossNum(string index)
    {
        return ReadString(index + DebugTestBoss + strb);
    }
    /// <summary>
    /// 获得语言环境
    /// </summary>
    /// <returns></returns>
    public static int getLan()
    {
        // -1 is returned only when nothing was ever saved, so a stored 0 stays distinct from
        // "unset".
        if (!PlayerPrefs.HasKey(strLan))
        {
            return -1;
        }
        return ReadInt(strLan);
        
    }
    /// <summary>
    /// 存放语音环境 -1 表示未存储过
    /// </summary>
    /// <param name="lantype"></param>
    public static void SaveLan(int lantype)
    {
        SaveInt(strLan, lantype);
    }
    

    #endregion

    #region GamePro
    /// <summary>
    /// A loaded GamePro is kept only if its uuid equals the current UUID value, "A" suffix
    /// included. Otherwise it is reinitialised and saved, just like when no "GamePro1" archive
    /// exists.
    /// </summary>
    public static GamePro gamePro
    {
        get
        {
			if(gamepro==null)
			{
				DataBase db = new DataBase(Statics.mainArchivePath, "GamePro1");
				db.setAntiCrack(true);
				if (db.exists())
				{
					gamepro = new GamePro();
					gamepro.read(db.getCrackedInputStream());
					if(gamepro.uuid!=UUID)
					{
						gamepro.init();
						gamepro.Save();
					}
				}
				else
				{
					gamepro = new GamePro();
					gamepro.init();
					gamepro.Save();
				}
			}
            return gamepro;
        }
    }
	///  /////////////////////////////////通用性 ////////////////////////
	public static string getName()
	{
		return ReadString (strname);
	}
	public static void setName(string value)
	{
		SaveString (strname,value);
	}
	public static bool ispingjia()
	{
		// Returns true while the stored code is 0, which includes the case where it was never set.
		return ReadInt(isokpingjia) == 0 ? true : false;;
	}
	public static void setpingjia(int code)
	{
		SaveInt(isokpingjia, code);
	}
	public static bool ispingjia1()
	{
		return ReadInt(isokpingjia1) == 0 ? true : false;;
	}
	public static void setpingjia1(int code)
	{
		SaveInt(isokpingjia1, code);
	}
	//国籍
	public static string getCountry()
	{
		// An empty Country is reported as "other". Any other value is returned unchanged.
		if(Country==string.Empty)
		{
			return "other";
		}
		return Country;
	}
	public static string getUserName()
	{
		if(user!=null)
		{
			return user.name;
		}
		return string.Empty;
	}
	public static string getUserId()
	{
		// Joins the device type name directly with Unity's device unique identifier, with no
		// separator.
		return SystemInfo.deviceType+ SystemInfo.deviceUniqueIdentifier;
	}
	public static void setUser(User uer)
	{
		user = uer;
	}


	public delegate void HttpCallBackUser(int code,User user);
	/// <summary>
	/// Calls back with 0 at once if a user is already cached and skips the request. Otherwise it
	/// requests the user over HTTP and reports 0 for success and 1 for any other error. This lambda
	/// never assigns the user field.
	/// </summary>
	public static void getUserToHttp(PageCallBackInt callback)
	{
		if(user!=null)
		{
			callback(0);
			return;
		}
        HttpUtil.Instance.GetUser(delegate(HttpError code, string strjson){     
			if(code == HttpError.success)
			{
                    callback(0);
			}
			else
			{
				 callback(1);
			}
        }, false);
	}
	public static User getUser()
	{
		return user;
	}
	public static void setVersionInfo(VersionInfo vi)
	{
		versionInfo = vi;
	}
	public static VersionInfo getversioninfo()
	{
		return versionInfo;
	}
	public static void settimebean(TimeBean tb)
	{
		// The raw time is copied into httptime as well as keeping the whole bean.
		httptime = tb.time;
		timebean = tb;
	}
	public static TimeBean gettimebean()
	{
		return timebean;
	}
    #endregion

    internal static int getHeroCup()
    {
        return gamedata.HeroCup.getValue();
    }
    /// <summary>
    /// Replaces the cached data with a fresh initialised GameData, adds guids 0 to 99, and saves.
    /// The gameData property then returns this new instance without reloading, so setGiftEndTime
    /// acts on it.
    /// </summary>
    public static void resetGameData()
    {
        gamedata = new GameData();
        gamedata.init();
		for(int i = 0; i < 100; i++)
		{
			gamedata.guids.Add(i);
		}
        gamedata.Save(false, 0);
		gameData.setGiftEndTime ();
    }
    public static void recoveryGameData()
    {
        // Reads the "GameData2" archive into the current cached instance and saves it. If that
        // archive doesn't exist, nothing happens.
        DataBase db = new DataBase(Statics.mainArchivePath, "GameData2");
        db.setAntiCrack(true);
        if (db.exists())
        {
            gamedata.read(db.getCrackedInputStream());
            gamedata.Save(true, 11);
        }
    }
    #endregion

    /// <summary>
    /// Marks the guide as done and adds guids 0 to 99 to the cached data before saving.
    /// </summary>
    public static void recoveryInit()
    {
        SaveGuide();
        for (int i = 0; i < 100; i++)
        {
            gamedata.guids.Add(i);
        }
        gamedata.Save(false, 0);
    }


	
}
