using UnityEngine;

/// <summary>
/// Opens pages and messages over the scene's one object.
/// </summary>
public class PageManage
{
	public static void showMessage(string msg, PageCallBack ok)
	{
		throw new System.NotImplementedException();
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
