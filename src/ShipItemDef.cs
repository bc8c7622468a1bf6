using System.Collections.Generic;

/// <summary>
/// The ship item table, from /def/ShipItem.bin.
/// </summary>
public class ShipItemDef
{
	public static List<ShipItemDefBean> datas = new List<ShipItemDefBean>();

	/// <summary>
	/// Clears the list first; load(JavaReader) alone appends to it.
	/// </summary>
	public static List<ShipItemDefBean> load()
	{
		datas.Clear();
		return load(PlatformTools.getStreamingAssetsData("/def/ShipItem.bin"));
	}

	/// <summary>
	/// Each row: the item id.
	/// </summary>
	public static List<ShipItemDefBean> load(JavaReader din)
	{
		return JavaReader.readTable(din, datas, r =>
		{
			ShipItemDefBean c = new ShipItemDefBean();
			c.id = r.readInt();
			return c;
		});
	}
}
