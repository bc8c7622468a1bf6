using UnityEngine;

/// <summary>
/// The page that shows a building the player meets for the first time.
/// </summary>
public class PageNewBuildItem : PageBase
{
	private UISprite img;

	public override void PageAwake()
	{
		img = transform.Find("img").GetComponent<UISprite>();
	}

	/// <summary>
	/// A building whose id the save does not hold yet is added to it, and the page shows its image.
	/// </summary>
	public static void startNewItemPage(int type, string id, BuildBase build)
	{
		int bid = int.Parse(id);
		if (LocalDataPrefs.gameData.isListBuildOk(bid))
		{
			return;
		}
		LocalDataPrefs.gameData.AddBuild(bid);
		PageNewBuildItem page = PageManage.startPage(Prefabs.PageNewBuildItem).GetComponent<PageNewBuildItem>();
		page.img.spriteName = build.img.spriteName;
	}
}
