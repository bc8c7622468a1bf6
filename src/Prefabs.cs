using UnityEngine;

/// <summary>
/// Prefab ids.
/// </summary>
public class Prefabs
{
	public static string BuildInfo = "BuildInfo";
	public static string HpEffect = "HpEffect";
	public static string Imgprefabs = "Imgprefabs";
	public static string PageNewName = "PageNewName";
	public static string PageTitle = "PageTitle";
	public static string PageUserInfo = "PageUserInfo";
	public static string SupplyTipBuff = "SupplyTipBuff";
	public static string TaskItem = "TaskItem";

	public static GameObject addObj(GameObject parent, string prefab)
	{
		throw new System.NotImplementedException();
	}
}
