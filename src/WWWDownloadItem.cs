using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads one address to a folder, under the address's file name.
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

	/// <summary>
	/// Calls back 0 at once when the file is already there, else downloads it first (0 = ok, 1 = failed).
	/// </summary>
	public void StartDownloadisExist(PageCallBackInt callback)
	{
		string file = savePath + url.Substring (url.LastIndexOf ('/') + 1);
		if (File.Exists (file))
		{
			callback (0);
		}
		else
		{
			GameMain.instance.StartCoroutine (Download (file, callback));
		}
	}

	IEnumerator Download(string file, PageCallBackInt callback)
	{
		WWW www = new WWW (url);
		yield return www;
		if (!string.IsNullOrEmpty (www.error))
		{
			callback (1);
			yield break;
		}
		Directory.CreateDirectory (savePath);
		File.WriteAllBytes (file, www.bytes);
		callback (0);
	}
}
