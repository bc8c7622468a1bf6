using System.Collections;
using UnityEngine;

/// <summary>
/// The scene's one object, which the engine starts.
/// </summary>
public class GameMain : MonoBehaviour
{
	public static GameMain instance;

	/// <summary>
	/// Sets the game's parts going: the server runner, crash reports and analytics, Spine, the
	/// definition tables, the save, and the menu music (silent when music is off).
	/// </summary>
	void Awake()
	{
		instance = this;
		HttpUtil.Instance.setGameMain(this);
		BuglyTools.init();
		UmengTools.init();
		SpineManage.init();
		BuffInfoDef.load();
		BuildDef.load();
		BuildInfoDef.load();
		CaptainDef.load();
		TaskInfoDef.load();
		HeroDef.load();
		WeaponDef.load();
		ShipItemDef.load();
		SignInDef.load();
		GameData gameData = LocalDataPrefs.gameData;
		MusicPlayer music = gameObject.AddComponent<MusicPlayer>();
		music.playerMainPage();
		if (!LocalDataPrefs.isMusic)
		{
			MusicPlayer.setPlayering(false);
		}
	}

	/// <summary>
	/// Asks the server for the version, its time, the player and the country, and opens the first
	/// page: the task list under its title bar.
	/// </summary>
	void Start()
	{
		HttpUtil.Instance.getVersionInfo((HttpError code, string strjson) =>
		{
		});
		HttpUtil.Instance.getTime((HttpError code, string strjson) =>
		{
			if (code == HttpError.success)
			{
				LocalDataPrefs.settimebean(new TimeBean(strjson));
			}
		});
		HttpUtil.Instance.GetUser((HttpError code, string strjson) =>
		{
			if (code == HttpError.success)
			{
				EventUtil.Instance.RefreNameEvent();
			}
		}, true);
		HttpUtil.Instance.getCountryName((string country) =>
		{
			LocalDataPrefs.Country = country;
		});
		PageTaskLists tasks = PageManage.startPage(Prefabs.PageTaskLists).GetComponent<PageTaskLists>();
		tasks.initData(() =>
		{
			printlog("task list closed");
		});
	}

	/// <summary>
	/// Logs in debug builds only.
	/// </summary>
	public void printlog(string str)
	{
		if (Statics.isDebug)
		{
			Debug.Log(str);
		}
	}

	/// <summary>
	/// Runs the callback on the next frame.
	/// </summary>
	public void StartCoroutinenext(PageCallBack callback)
	{
		StartCoroutine(next(callback));
	}

	IEnumerator next(PageCallBack callback)
	{
		yield return null;
		callback();
	}
}
