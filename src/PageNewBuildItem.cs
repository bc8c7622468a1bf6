/// <summary>
/// The new building page.
/// </summary>
public class PageNewBuildItem
{
	public static void startNewItemPage(int type, string id, BuildBase build)
	{
		throw new System.NotImplementedException();
	}
}
