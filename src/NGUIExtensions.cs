using UnityEngine;

/// <summary>
/// The project's helpers on NGUI widgets.
/// </summary>
public static class NGUIExtensions
{
	/// <summary>
	/// Gives the sprite the size of its image in the atlas, after spriteName has changed.
	/// </summary>
	public static void refreImgSize(this UISprite s)
	{
		UISpriteData data = s.GetAtlasSprite();
		s.width = data.width;
		s.height = data.height;
	}

	/// <summary>
	/// Counts the label from the number it shows to num over half a second.
	/// </summary>
	public static void setNumAni(this UILabel l, int num, string color)
	{
		int from;
		int.TryParse(l.text, out from);
		l.color = getColor(color);
		DoTweenUtil.DoLiner(from, num, 0.5f, v => l.text = Mathf.RoundToInt(v).ToString());
	}

	/// <summary>
	/// Shows text in the colour that the code names: "W" white, "Y" yellow, "G" green, "R" red.
	/// </summary>
	public static void setText(this UILabel l, string text, string color)
	{
		l.text = text;
		l.color = getColor(color);
	}

	static Color getColor(string color)
	{
		switch (color)
		{
			case "Y": return new Color(1f, 0.84f, 0f);
			case "G": return Color.green;
			case "R": return new Color(1f, 0f, 0f);
			default: return Color.white;
		}
	}
}
