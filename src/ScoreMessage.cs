/*
 * JSON shape for ranking replies: the httpMessage fields plus a data list of ScoreBean rows,
 * filled by LitJson in GetRankData.
 */
using System;
using System.Collections.Generic;

//用户里表
[Serializable]
public class ScoreMessage : httpMessage
{
	public ScoreMessage ()
	{
		
	}

	public List<ScoreBean> data{ get; set;}
}

//用户
public class ScoreBean
{
	public ScoreBean ()
	{
	}

	public int user_id {get;set;}

	public string name {get;set;}
	
	public string imei {get;set;}
	
	public string ip {get;set;}
	
	public string country {get;set;}

	public int score {get;set;}
	
	public string message {get;set;}
}
