using System.Collections.Generic;

/// <summary>
/// The weapon table, from /def/Weapon.bin.
/// </summary>
public class WeaponDef
{
	public static List<WeaponDefBean> datas = new List<WeaponDefBean>();

	/// <summary>
	/// Clears the list first; load(JavaReader) alone appends to it.
	/// </summary>
	public static List<WeaponDefBean> load()
	{
		datas.Clear();
		return load(PlatformTools.getStreamingAssetsData("/def/Weapon.bin"));
	}

	/// <summary>
	/// Each row: id, name, image, type (EnumShipItem), attack, ammo, ammo and attack added a level, max level, price and upgrade price.
	/// </summary>
	public static List<WeaponDefBean> load(JavaReader din)
	{
		return JavaReader.readTable(din, datas, r =>
		{
			WeaponDefBean c = new WeaponDefBean();
			c.id = r.readInt();
			c.name = r.readUTF();
			c.img = r.readUTF();
			c.type = r.readInt();
			c.att = r.readInt();
			c.gun = r.readInt();
			c.gunadd = r.readFloat();
			c.attadd = r.readFloat();
			c.lvmax = r.readInt();
			c.pirce = new AntiCrackNum(r.readInt());
			c.upgrade = new AntiCrackNum(r.readInt());
			return c;
		});
	}
}
