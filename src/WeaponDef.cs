using System.Collections.Generic;

/// <summary>
/// The weapon table.
/// </summary>
public class WeaponDef
{
	public static List<WeaponDefBean> datas = new List<WeaponDefBean>();
}
