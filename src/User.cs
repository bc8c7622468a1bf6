/*
 * User record filled from server JSON by LitJson; GetUser reads its info field for save data and
 * flags.
 */
using System;


//用户
[Serializable]
public class User
{
	public User ()
	{
	}

	public int user_id {get;set;}
	public string name {get;set;}

	public string imei {get;set;}

	public string ip {get;set;}

	public string country {get;set;}

	public int score {get;set;}

	public string message {get;set;}

	public string info {get;set;}

	public long time {get;set;}

	public long create_time {get;set;}

	public string getmessage ()
	{
		string messagestr = string.Empty;
		// Returns the text before the first occurrence of the marker string, or the whole message
		// when the marker is absent.
		if (message.IndexOf ("@#nornebex#@") >= 0) {
			int index = message.IndexOf ("@#nornebex#@");
			messagestr = message.Substring (0, index);
		} else {
			messagestr = message;
		}


		return messagestr;
	}
}
