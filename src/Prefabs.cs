using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prefab ids, and the pool that hands prefab objects out and takes them back.
/// </summary>
public class Prefabs
{
	public static string BuildInfo = "BuildInfo";
	public static string GameTip = "GameTip";
	public static string HpEffect = "HpEffect";
	public static string Imgprefabs = "Imgprefabs";
	public static string PageMessage = "PageMessage";
	public static string PageNewBuildItem = "PageNewBuildItem";
	public static string PageNewName = "PageNewName";
	public static string PageTaskLists = "PageTaskLists";
	public static string PageTitle = "PageTitle";
	public static string PageUserInfo = "PageUserInfo";
	public static string SupplyTipBuff = "SupplyTipBuff";
	public static string TaskItem = "TaskItem";

	private static Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
	private static Dictionary<GameObject, string> origins = new Dictionary<GameObject, string>();

	/// <summary>
	/// Puts an object of the prefab last under parent: one given back earlier when there is one, else
	/// a new one from Resources/Prefabs. Each of its BaseObjects then runs ShowInit.
	/// </summary>
	public static GameObject addObj(GameObject parent, string prefab)
	{
		GameObject go = null;
		List<GameObject> free;
		if (pool.TryGetValue(prefab, out free))
		{
			while (go == null && free.Count > 0)
			{
				go = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			}
		}
		if (go == null)
		{
			go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab));
			go.name = prefab;
			origins[go] = prefab;
		}
		PlatformTools.setPresent(parent, go);
		// A reused object comes after its siblings, as a new one does, so grids keep the order of addObj.
		go.transform.SetAsLastSibling();
		go.SetActive(true);
		foreach (BaseObject b in go.GetComponents<BaseObject>())
		{
			b.ShowInit();
		}
		return go;
	}

	/// <summary>
	/// Hides an object that addObj handed out and keeps it for the next addObj of its prefab; any
	/// other object is destroyed.
	/// </summary>
	public static void recycle(GameObject go)
	{
		string prefab;
		if (!origins.TryGetValue(go, out prefab))
		{
			Object.Destroy(go);
			return;
		}
		go.SetActive(false);
		if (!pool.ContainsKey(prefab))
		{
			pool[prefab] = new List<GameObject>();
		}
		if (!pool[prefab].Contains(go))
		{
			pool[prefab].Add(go);
		}
	}
}
