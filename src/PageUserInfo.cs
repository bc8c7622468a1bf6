using UnityEngine;
using LitJson;

/// <summary>
/// The page showing one player's information, as the server has it.
/// </summary>
public class PageUserInfo : PageBase
{
	GameObject page;
	UILabel labname;
	UILabel labcountry;
	UILabel labscore;

	public override void PageAwake()
	{
		page = transform.Find("page").gameObject;
		labname = transform.Find("page/labname").GetComponent<UILabel>();
		labcountry = transform.Find("page/labcountry").GetComponent<UILabel>();
		labscore = transform.Find("page/labscore").GetComponent<UILabel>();
	}

	public override void PageStart()
	{
		UIEventListener.Get(transform.Find("page/btnclose").gameObject).onClick += (p) =>
		{
			endAni(page, null, 0.3f);
		};
	}

	/// <summary>
	/// Asks the server for the player with this imei and shows the name, country and score; without
	/// an answer the page stays blank.
	/// </summary>
	public void initdata(string imei)
	{
		labname.text = string.Empty;
		labcountry.text = string.Empty;
		labscore.text = string.Empty;
		HttpUtil.Instance.GetUserFormImei(imei, (HttpError code, string strjson) =>
		{
			if (code == HttpError.success)
			{
				User user = JsonMapper.ToObject<httpMessage>(strjson).user;
				labname.text = user.name;
				labcountry.text = user.country;
				labscore.text = user.score.ToString();
			}
		});
	}
}
