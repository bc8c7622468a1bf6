using System.Collections.Generic;

/// <summary>
/// The hero table, from /def/Hero.bin.
/// </summary>
public class HeroDef
{
	public static List<HeroDefBean> datas = new List<HeroDefBean>();

	/// <summary>
	/// Clears the list first; load(JavaReader) alone appends to it.
	/// </summary>
	public static List<HeroDefBean> load()
	{
		datas.Clear();
		return load(PlatformTools.getStreamingAssetsData("/def/Hero.bin"));
	}

	/// <summary>
	/// Each row: id, type and price.
	/// </summary>
	public static List<HeroDefBean> load(JavaReader din)
	{
		return JavaReader.readTable(din, datas, r =>
		{
			HeroDefBean c = new HeroDefBean();
			c.id = r.readInt();
			c.type = r.readInt();
			c.buyheromoney = new AntiCrackNum(r.readInt());
			return c;
		});
	}
}
