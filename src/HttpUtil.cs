/*
 * Lazy singleton that routes game-server and lookup requests through Unity WWW coroutines.
 * setGameMain must be called before any request, because Post, Get and GetString all start their
 * coroutines on that MonoBehaviour. Each public request builds a URL or a dictionary of string
 * fields and hands it to one of these wrappers. The wrapper turns the reply into an HttpError code
 * plus text for the caller's callback. Several replies also write into LocalDataPrefs, most of all
 * GetUser, which can restore or flag the local save from the server's info field.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using LitJson;

//网络请求相关类
public class HttpUtil
{


	public HttpUtil ()
	{
	}
	
	
	/// <summary>
	/// Host for every request coroutine; it stays null until setGameMain runs.
	/// </summary>
	private MonoBehaviour gamemain;
	
	
	/// <summary>
	/// Created on first access and then shared by every caller.
	/// </summary>
	private static HttpUtil instance;
	public static HttpUtil Instance {
		get {
			
			if (instance == null) {
				instance = new HttpUtil ();
				
			}
			return instance;
		}
		
	}
	
	//gamemain 主监视对象
	public void setGameMain (MonoBehaviour gamemain)
	{
		this.gamemain = gamemain;
	}




	////////////////////////////////////////接口
	////////////////////////////////获得文件路径
	/// <summary>
	/// Gets the file dir.
	/// </summary>
	/// <returns>The file dir.</returns>
	public string getFileDir ()
	{
		
		// Plain string concatenation with no separator inserted, so the first part must already
		// end with one.
		return Statics.applicationpath + Statics.mainArchivePath;
	}


	////////////////////获得城市图标

	/// <summary>
	/// Downs the file country image.
	/// </summary>
	/// <param name="country">Country.</param>
	/// <param name="callback">Callback.</param>
	/// code success:成功 savepath:文件下载路径
	/// code fail 失败
	//在httpcallback参数 savepath 下载目标地址 code网络结果 strjson 下载文件
	public void downFileCountryImg (string country, HttpCallBack callback)
	{
		print ("下载城市图片");
		// Lower-casing keeps the URL and the expected file name in the same form; for example,
		// "CN" becomes cn.gif in both.
		country = country.ToLower ();
		WWWDownloadItem download = new WWWDownloadItem ("http://api.hostip.info/images/flags/" + country + ".gif", getFileDir () + Statics.CountryPath);
		
		// StartDownloadisExist reports 0 for success, and every other code maps to HttpError.fail.
		// Either way the callback gets the same expected path, built as folder + country + ".gif".
		download.StartDownloadisExist ((int code) => {
			if (code == 0) {
				if (callback != null) {
					string savepath = getFileDir () + Statics.CountryPath + country + ".gif";
					callback (HttpError.success, savepath);
				}
			} else if (callback != null) {
				string savepath = getFileDir () + Statics.CountryPath + country + ".gif";
				callback (HttpError.fail, savepath);
				
			}
		});
		
	}

	///获得城市名
	//status 访问状态（1成功；负数失败）
	//address 城市信息
	/// <param name="callback">Callback.</param>
	public void getCountryName (PageCallBackStr callback)
	{
		print ("城市获取");
		string url = "http://api.map.baidu.com/location/ip?ak=YOUR_BAIDU_AK&coor=bd09ll";
		
		// GetString skips the httpMessage status check, so only a transport error counts as
		// failure here. On failure the callback is never called.
		GetString (url, (HttpError code, string strjson) => {
			
			if (code == HttpError.success) {
				print ("城市获取成功");
				// The whole reply is kept in LocalDataPrefs.countryinfo. Only the first
				// '|'-separated part of address reaches the callback, so "A|B|C" hands back "A".
				CountryInfo country = JsonMapper.ToObject<CountryInfo> (strjson);
				LocalDataPrefs.countryinfo = country;
				string[] parts = country.address.Split (new char[] {'|'});
				if (parts.Length > 0) {
					callback (parts [0]);
				}

			} else {
				print ("城市获取失败");
			}
		});
	}




	///////////////////////////提交成绩
	///code fail 数据错误
	///code success 数据成功
	///code error  网络错误
	///
	/// <param name="name">Name.</param>
	/// <param name="score">Score.</param>
	/// <param name="isupgamedata">If set to <c>true</c> isupgamedata.</param>
	/// <param name="callback">Callback.</param>
	public void SubmissionScore (string name, int score, bool isupgamedata, HttpCallBack callback)
	{
		
		print ("提交分数");

		string url = "http://rc.game-server.example/RogueCaptainServer/UploadScore";
		

		
		// These fields go out as a form POST, and the reply is judged by POST's status rule.
		Dictionary<string, string> post = new Dictionary<string, string> ();

		post.Add ("imei", LocalDataPrefs.getUserId ());
		post.Add ("name", name);
		post.Add ("country", LocalDataPrefs.getCountry ());
		post.Add ("score", score.ToString ());
		post.Add ("platform", getplatform ());



		if (isupgamedata) {
			// The save data travels in info behind a "$$" marker; GetUser tests for that same
			// marker to decide whether the server holds a save.
			post.Add ("info", "$$" + LocalDataPrefs.gameData.getUserDataBytes ());
		}

		
		

		Post (url, post, callback);
	}


	///////////////////////////提交成绩
	///code fail 数据错误
	///code success 数据成功
	///code error  网络错误
	///
	/// <param name="imei">Imei.</param>
	/// <param name="country">Country.</param>
	/// <param name="name">Name.</param>
	/// <param name="platform">Platform.</param>
	/// <param name="ban">Ban.</param>
	/// <param name="callback">Callback.</param>
	public void SubmissionScoretest (string imei, string country, string name, int platform, int ban, HttpCallBack callback)
	{
		
		print ("提交分数");
		
		string url = "http://rc.game-server.example/RogueCaptainServer/UploadScore";
		

		
		Dictionary<string, string> post = new Dictionary<string, string> ();

		// Unlike SubmissionScore, the caller supplies the id, country and platform, the score is
		// fixed at "0", an extra catbanstudio field carries ban, and everything goes out as a GET
		// query instead of a form POST.
		post.Add ("imei", imei);
		post.Add ("name", name);
		post.Add ("country", country);
		post.Add ("score", "0");
		post.Add ("platform", platform.ToString ());
		
		post.Add ("catbanstudio", ban.ToString ());
		
		
		

		Get (url, post, callback);
	}


	/////////////////////////////获取

	//获得留言
	public void getMessage (int levelid, int curport, PageCallBackobj callback)
	{
		print ("获得留言");
		int levelTemp = 0;
		// Level 100 is offset by the current port, so levelid 100 with curport 3 is sent as level
		// 103; every other level is sent unchanged.
		if (levelid == 100) {
			levelTemp = levelid + curport;
		} else {
			levelTemp = levelid;
		}



		string url = "http://rc.game-server.example/RogueCaptainServer/GetMessage";
		
		Dictionary<string, string> post = new Dictionary<string, string> ();
		
		post.Add ("imei", LocalDataPrefs.getUserId ());
		post.Add ("level", levelTemp.ToString ());



		Get (url, post, (HttpError code, string strjson) => {
			if (code == HttpError.success) {
				// A failed request passes null to the callback, so callers must check for it.
				httpMessage hm = JsonMapper.ToObject<httpMessage> (strjson);
				callback (hm);
			} else {
				callback (null);
			}
		});
	}


	////发送留言

	public void sendMessage (int levelid, int curport, string message, HttpCallBack callback)
	{
		print ("发送留言");

		int levelTemp = 0;
		// Same level mapping as getMessage, so a message is stored under the key that getMessage
		// reads.
		if (levelid == 100) {
			levelTemp = levelid + curport;
		} else {
			levelTemp = levelid;
		}

		string url = "http://rc.game-server.example/RogueCaptainServer/LeaveMessage";
		Dictionary<string, string> post = new Dictionary<string, string> ();
		post.Add ("imei", LocalDataPrefs.getUserId ());
		post.Add ("message", message);
		post.Add ("level", levelTemp.ToString ());
		post.Add ("platform", getplatform ());
		

		Get (url, post, callback);
	}


	/////////////////获取用户
	//获取用户信息。
	//0成功；-1失败；-2网络出现异常；
	public void GetUser (HttpCallBack callback, bool isloadgamedata)
	{
		print ("获取用户信息");
		string url = "http://rc.game-server.example/RogueCaptainServer/GetMyUserData?imei=" + LocalDataPrefs.getUserId ();
		
		// Uses the single-URL Get, so the reply still goes through GET's status check before this
		// handler runs.
		Get (url, (HttpError code, string strjson) => {
			if (code == HttpError.success) {
				httpMessage hm = JsonMapper.ToObject<httpMessage> (strjson);
				
				LocalDataPrefs.setUser (hm.user);
				LocalDataPrefs.setName (hm.user.name);
				// info is scanned for plain substrings. "$$" means a save is stored there, and
				// Reset, Clear, isVip, isCaptaion and Recovery act as flags. Clear overrides the
				// whole save branch, while the VIP and captain flags are applied afterwards in
				// every case.
				if (isloadgamedata) {
					bool istrue = hm.user.info.Contains ("$$");

					bool isReset = hm.user.info.Contains ("Reset");
					bool isClear = hm.user.info.Contains ("Clear");
					bool isVip = hm.user.info.Contains ("isVip");
					bool isCaptaion = hm.user.info.Contains ("isCaptaion");
					bool isRecovery = hm.user.info.Contains ("Recovery");
					
					
					print ("istrue:" + istrue);
					
					print ("hm.user.info." + hm.user.info);
					
					// Clear keeps a copy through Save1 and then resets the local game data,
					// ignoring any save on the server.
					if (isClear) {
						LocalDataPrefs.gameData.Save1 ();
						LocalDataPrefs.resetGameData ();
						Debug.Log ("清理的");
					} else {
						if (istrue) {
							
							
							// The server save is loaded only when local data has not yet been read
							// or when Reset forces it. With Reset, a copy of the current data is
							// kept first through Save1.
							if (!LocalDataPrefs.gameData.isread || isReset) {
								if (isReset) {
									LocalDataPrefs.gameData.Save1 ();
								}
								// Every marker is stripped before loading. For example,
								// "isVip$$ABC" becomes "isVipABC" after the "$$" pass and "ABC"
								// after the isVip pass.
								string temp = hm.user.info.Replace ("$$", string.Empty).Replace ("Reset", string.Empty).Replace ("Clear", string.Empty).Replace ("Recovery", string.Empty).Replace ("isVip", string.Empty).Replace ("isCaptaion", string.Empty);
								//注入服务器读取到的存档文件

								LocalDataPrefs.gameData.setByteData (temp);
								LocalDataPrefs.recoveryInit ();


								
								Debug.Log ("恢复成功");
							} else {
								// Local data is kept and only marked as read, so later logins skip
								// the restore unless Reset arrives.
								LocalDataPrefs.gameData.isread = true;
								
								LocalDataPrefs.gameData.Save (false, 0);//只是改变isread的状态
								Debug.Log ("存在的");
							}
							
							
							// Recovery is acted on only when a save marker is present, and only
							// after the restore-or-keep choice.
							if (isRecovery) {
								LocalDataPrefs.recoveryGameData ();
								Debug.Log ("恢复");
							}
							
						} else {
							// With no save on the server, the local data is likewise just marked
							// as read.
							LocalDataPrefs.gameData.isread = true;
							LocalDataPrefs.gameData.Save (false, 0);//只是改变isread的状态
						}
					}
					// Checked outside the Clear branch, so the VIP flag also applies right after a
					// reset.
					if (isVip) {
						LocalDataPrefs.gameData.setvip ();
						print ("vip重置", true);
						
					}
					if (isCaptaion) {
						// Only the first captain with capid 5 is marked as bought, and null
						// entries are skipped. The data is saved whether or not a match was found.
						for (int i = 0; i < LocalDataPrefs.gameData.userbean.listcaptain.Count; i++) {
							CaptainBean bean = LocalDataPrefs.gameData.userbean.listcaptain [i];
							if (bean != null) {
								if (bean.capid == 5) {
									bean.isbuy = true;
									break;
								}
							}
							
						}
						
						LocalDataPrefs.gameData.Save (true, 7);
						
						print ("captaioin重置", true);
					}
				}
				// Success always forwards the raw JSON; a failure forwards its code with an empty
				// string.
				callback (HttpError.success, strjson);
			} else {
				callback (code, string.Empty);
			}
		});
	}

	//获取用户信息。通过用户ID
	//0成功；-1失败；-2网络出现异常；
	public void GetUserFormImei (string imei, HttpCallBack callback)
	{
		print ("获取用户信息");


		string url = "http://rc.game-server.example/RogueCaptainServer/GetMyUserData?imei=" + imei;
		
		// Passes the reply text through for any id without touching local data.
		Get (url, (HttpError code, string strjson) => {
			if (code == HttpError.success) {

				callback (HttpError.success, strjson);

			} else {
				callback (code, string.Empty);
			}
		});
	}




	//获取服务器当前时间
	//time毫秒时间
	public void getTime (HttpCallBack callback)
	{
		print ("获得时间");
		string url = "http://rc.game-server.example/RogueCaptainServer/Time";
		
		
		// GetString skips the status check, so any reply text counts as success. On a transport
		// error the callback gets "0", which long.Parse in TimeBean still accepts.
		GetString (url, (HttpError code, string strjson) => {
			print ("strjson:" + strjson);
			
			if (code == HttpError.success) {
				
				callback (code, strjson);
			} else {
				
				callback (code, "0");
			}
		});
	}


	///获得版本号
	///version最新版本
	///min_version 最低兼容版本
	///ban_version 禁用版本包含本版
	public void getVersionInfo (HttpCallBack httpcallback)
	{
		print ("获得版本");
		string url = "http://rc.game-server.example/RogueCaptainServer/Info?platform=" + getplatform ();
		

		
		GetString (url, (HttpError code, string strjson) => {
			if (code == HttpError.success) {
				VersionInfo bean = null;
				// A reply that does not map to VersionInfo is reported through BuglyTools together
				// with the raw text. The version is stored in LocalDataPrefs only when parsing
				// succeeded.
				try {
					bean = JsonMapper.ToObject<VersionInfo> (strjson);
				} catch (Exception e) {
					bean = null;
					BuglyTools.subdata (e, "获取版本错误:" + strjson);
				}
				if (bean != null) {
					
					LocalDataPrefs.setVersionInfo (bean);
					
					httpcallback (HttpError.success, strjson);
				} else {
					httpcallback (code, string.Empty);
				}
			} else {
				httpcallback (code, string.Empty);
			}
		});
	}





	//获得排名
	public void GetRankData (int pagetype, int start, int num, PageCallBackobj callback)
	{
		print ("获得排名");
		string url = "http://rc.game-server.example/RogueCaptainServer/GetRankData";
		// pagetype 1 selects the local ranking endpoint; any other value uses the global one.
		if (pagetype == 1) {
			url = "http://rc.game-server.example/RogueCaptainServer/GetLocalRankData";
		}
		Dictionary<string, string> post = new Dictionary<string, string> ();
		// Each value is turned into a string by appending "". The player's total sumnum goes along
		// with the page window, given as start and sum.
		post.Add ("imei", LocalDataPrefs.getUserId () + "");
		post.Add ("start", start + "");
		post.Add ("sum", num + "");
		post.Add ("country", LocalDataPrefs.getCountry () + "");
		post.Add ("score", LocalDataPrefs.gameData.levelArchives.sumnum + "");
		post.Add ("platform", getplatform ());

		Get (url, post, (HttpError code, string strjson) => {
			if (code == HttpError.success) {
				ScoreMessage hm = JsonMapper.ToObject<ScoreMessage> (strjson);
				callback (hm);
			} else {
				callback (null);
			}
		});
	}

	//获得排名
	public void GetRankDataTest (int pagetype, int start, int num, string imei, int platform, PageCallBackobj callback)
	{
		// Same request as GetRankData, except the caller supplies the id and platform instead of
		// the local ones.
		print ("获得排名");
		string url = "http://rc.game-server.example/RogueCaptainServer/GetRankData";
		if (pagetype == 1) {
			url = "http://rc.game-server.example/RogueCaptainServer/GetLocalRankData";
		}
		Dictionary<string, string> post = new Dictionary<string, string> ();
		post.Add ("imei", imei);
		post.Add ("start", start + "");
		post.Add ("sum", num + "");
		post.Add ("country", LocalDataPrefs.getCountry () + "");
		post.Add ("score", LocalDataPrefs.gameData.levelArchives.sumnum + "");
		post.Add ("platform", platform + "");
		
		Get (url, post, (HttpError code, string strjson) => {
			if (code == HttpError.success) {
				ScoreMessage hm = JsonMapper.ToObject<ScoreMessage> (strjson);
				callback (hm);
			} else {
				callback (null);
			}
		});
	}

	//获得自己的排名
	public void GetMyRankData (int pagetype, PageCallBackobj callback)
	{
		print ("获取我的排名");
		string url = "http://rc.game-server.example/RogueCaptainServer/GetMyRank";
		// Same pagetype rule as GetRankData; the reply maps to RankInfo, and a failure gives null.
		if (pagetype == 1) {
			url = "http://rc.game-server.example/RogueCaptainServer/GetMyLocalRank";
		}
		Dictionary<string, string> post = new Dictionary<string, string> ();
		post.Add ("imei", LocalDataPrefs.getUserId () + "");
		post.Add ("score", LocalDataPrefs.gameData.levelArchives.sumnum + "");
		post.Add ("platform", getplatform ());

		Get (url, post, (HttpError code, string strjson) => {
			if (code == HttpError.success) {
				RankInfo hm = JsonMapper.ToObject<RankInfo> (strjson);
				
				callback (hm);
			} else {
				callback (null);
			}
		});
	}



	public void updateGameData (HttpCallBack callback, bool isvip = false, bool iscaptaion = false)
	{
		
		print ("提交分数");
		
		string url = "http://rc.game-server.example/RogueCaptainServer/UploadScore";
		
		
		
		Dictionary<string, string> post = new Dictionary<string, string> ();
		
		post.Add ("imei", LocalDataPrefs.getUserId ());
		post.Add ("name", LocalDataPrefs.getName ());
		post.Add ("country", LocalDataPrefs.getCountry ());
		post.Add ("platform", getplatform ());
		
		string infotemp = string.Empty;
		
		
		// Only one marker is sent, and if both flags are set isCaptaion overwrites isVip. For
		// example, isvip alone sends "isVip$$" plus the save data, which GetUser reads back as
		// both the VIP flag and the save marker.
		if (isvip) {
			
			infotemp = "isVip";
		}
		if (iscaptaion) {
			infotemp = "isCaptaion";
		}
		
		
		
		post.Add ("info", infotemp + "$$" + LocalDataPrefs.gameData.getUserDataBytes ());
		
		
		
		
		Post (url, post, callback);
		
	}




	////////////////////////////////http封装方法
	
	

	
	
	
	
	//发送post数据
	//url地址
	//post提交数据
	//callback回调
	public void Post (string url, Dictionary<string, string> post, HttpCallBack callback)
	{
		// Nothing is sent yet; the coroutine runs on gamemain, and the callback fires after the
		// request completes.
		gamemain.StartCoroutine (POST (url, post, callback)); 
	}


	//发送get数据
	//url地址
	//callback回调
	public void Get (string url, HttpCallBack callback)
	{
		gamemain.StartCoroutine (GET (url, callback)); 
	}

	//发送get数据
	//url地址
	//callback回调
	public void GetString (string url, HttpCallBack callback)
	{
		gamemain.StartCoroutine (GETString (url, callback)); 
	}

	/// <summary>
	/// Builds a query string: each value is URI-escaped and a null value becomes empty. The first
	/// pair follows "?" and later pairs follow "&amp;", so {level: 3, msg: "a b"} gives
	/// url?level=3&amp;msg=a%20b. An empty dictionary leaves a trailing "?".
	/// </summary>
	public void Get (string url, Dictionary<string, string> values, HttpCallBack callback)
	{
		url = url + "?";
		
		int i = 0;
		foreach (KeyValuePair<string, string> post_arg in values) {
			string value = Uri.EscapeDataString (post_arg.Value ?? string.Empty);
			if (i == 0) {
				url = url + post_arg.Key + "=" + value;
			} else {
				url = url + "&" + post_arg.Key + "=" + value;
			}
			i++;
		}
		print ("url:" + url);
		Get (url, callback);
	}


	/// <summary>
	/// Sends the fields as a form body and waits for the WWW to finish. A transport error gives
	/// HttpError.error with the error text. Otherwise the body is parsed as httpMessage: status
	/// "fail" gives fail with the body, any other status gives success, and unparseable text gives
	/// fail with an empty string. The callback is called directly, not through Loom.
	/// </summary>
	IEnumerator POST (string url, Dictionary<string, string> post, HttpCallBack callback)
	{
		WWWForm form = new WWWForm ();
		foreach (KeyValuePair<string, string> post_arg in post) {
			form.AddField (post_arg.Key, post_arg.Value);
		}
		WWW www = new WWW (url, form); 
		yield return www;
		if (www.error != null && www.error != string.Empty) {
			print ("error is :" + www.error);
			callback (HttpError.error, www.error);
		} else {
			try {
				httpMessage temp = JsonMapper.ToObject<httpMessage> (www.text);
				if (temp.status == "fail") {
					
					callback (HttpError.fail, www.text);
					print ("接受数据错误");
					
				} else {
					callback (HttpError.success, www.text);
				}
			} catch (Exception) {
				
				callback (HttpError.fail, string.Empty);
				
			}
			
			
		}
	}




	/// <summary>
	/// Uses the same result rules as POST, but both outcomes reach the callback through
	/// Loom.RunFunction.
	/// </summary>
	IEnumerator GET (string url, HttpCallBack callback)
	{
		WWW www = new WWW (url);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			print ("error is :" + www.error);
			Loom.RunFunction (() => {
				callback (HttpError.error, www.error);
			});
		} else {
			Loom.RunFunction (() => {
				print ("request ok : " + www.text + "www.error:" + www.error);
				
				
				try {
					httpMessage temp = JsonMapper.ToObject<httpMessage> (www.text);
					
					if (temp.status == "fail") {
						
						callback (HttpError.fail, www.text);
						print ("接受数据错误" + url);
						
					} else {
						
						callback (HttpError.success, www.text);
					}
				} catch (Exception e) {
					print ("接受数据错误" + e.ToString ());
					
					callback (HttpError.fail, string.Empty);
				}
				
				
				
				
				
				
				
			});
			
			
		}
	}
	//get string
	IEnumerator GETString (string url, HttpCallBack callback)
	{
		// Only the transport error is checked; any body counts as success and is passed on without
		// JSON parsing.
		WWW www = new WWW (url);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			print ("error is :" + www.error);
			Loom.RunFunction (() => {
				callback (HttpError.error, www.error);
			});
		} else {
			print ("success is :" + www.error);
			Loom.RunFunction (() => {
				
				callback (HttpError.success, www.text);
				
			});
			
			
		}
	}

	//网络调试
	static void print (string str, bool istrue = false)
	{
		// istrue always logs. Otherwise output needs isPrint plus either isDebug or islizhe.
		if (istrue) {
			Debug.Log ("网络服务" + str);
		} else {
			if (Statics.isDebug || Statics.islizhe) {
				if (Statics.isPrint) {
					
					Debug.Log ("网络服务" + str);
					
				}
			}
		}
	}




	//获取平台标记
	public static string getplatform ()
	{
		// Defaults to "0" and becomes "4" when Statics.isGoogle is set; every request that carries
		// a platform field uses this value.
		string platform = "0";
		if (Statics.isGoogle) {
			platform = "4";
		}
		return platform;
	}


}
