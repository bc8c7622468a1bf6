/// <summary>
/// Downloads one address to a folder.
/// </summary>
public class WWWDownloadItem
{
	private string url;
	private string savePath;

	public WWWDownloadItem(string url, string savePath)
	{
		this.url = url;
		this.savePath = savePath;
	}

	public void StartDownloadisExist(PageCallBackInt callback)
	{
		throw new System.NotImplementedException();
	}
}
