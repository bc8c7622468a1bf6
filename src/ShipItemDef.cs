using System.Collections.Generic;

/// <summary>
/// The ship item table.
/// </summary>
public class ShipItemDef
{
	public static List<ShipItemDefBean> datas = new List<ShipItemDefBean>();
}
