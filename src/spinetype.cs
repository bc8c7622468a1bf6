/// <summary>
/// The spine files a UISpineAni can show.
/// </summary>
public enum spinetype
{
	title,
}
