using UnityEngine;

/// <summary>
/// Opens pages and messages over the scene's one object.
/// </summary>
public class PageManage
{
	/// <summary>
	/// Asks msg over every page: OK closes the message and runs ok; close only closes it.
	/// </summary>
	public static void showMessage(string msg, PageCallBack ok)
	{
		GameObject page = startPage(Prefabs.PageMessage);
		page.transform.Find("page/labmsg").GetComponent<UILabel>().text = msg;
		UIEventListener.Get(page.transform.Find("page/btnok").gameObject).onClick = (p) =>
		{
			Prefabs.recycle(page);
			if (ok != null)
			{
				ok();
			}
		};
		UIEventListener.Get(page.transform.Find("page/btnclose").gameObject).onClick = (p) =>
		{
			Prefabs.recycle(page);
		};
	}

	/// <summary>
	/// Opens the page above every page already open.
	/// </summary>
	public static GameObject startPage(string prefab)
	{
		GameObject root = GameMain.instance.gameObject;
		int top = PlatformTools.getPanelMaxDeath(root);
		GameObject page = Prefabs.addObj(root, prefab);
		if (page.GetComponent<UIPanel>() != null)
		{
			PlatformTools.orderPanelDeath(page, top < 0 ? 1 : top + 1);
		}
		return page;
	}
}
