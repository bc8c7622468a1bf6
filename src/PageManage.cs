using UnityEngine;

/// <summary>
/// Opens pages and messages.
/// </summary>
public class PageManage
{
	public static void showMessage(string msg, PageCallBack ok)
	{
		throw new System.NotImplementedException();
	}

	public static GameObject startPage(string prefab)
	{
		throw new System.NotImplementedException();
	}
}
