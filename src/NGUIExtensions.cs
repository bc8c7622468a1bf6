/// <summary>
/// The project's helpers on NGUI widgets.
/// </summary>
public static class NGUIExtensions
{
	public static void refreImgSize(this UISprite s)
	{
		throw new System.NotImplementedException();
	}

	public static void setNumAni(this UILabel l, int num, string color)
	{
		throw new System.NotImplementedException();
	}

	public static void setText(this UILabel l, string text, string color)
	{
		throw new System.NotImplementedException();
	}
}
