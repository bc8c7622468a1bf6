using System.Collections.Generic;

/// <summary>
/// Accessors over the definition tables, and the few settings that have no table.
/// </summary>
public class LevelData
{
	/// <summary>
	/// Milliseconds for one energy point to come back: ten minutes.
	/// </summary>
	public static long getAddEnergyTime()
	{
		return 10 * 60 * 1000L;
	}

	/// <summary>
	/// Milliseconds from the first start to the gift: one day.
	/// </summary>
	public static long getAddGiftTime()
	{
		return 24 * 60 * 60 * 1000L;
	}

	/// <summary>
	/// The build info row for that building type (BuildType as int), or null.
	/// </summary>
	public static BuildInfoDefBean getBuildInfo(int type)
	{
		return BuildInfoDef.datas.Find(b => b.type == type);
	}

	public static CaptainDefBean getCaptain(int id)
	{
		return CaptainDef.GetCaptainDefBean(id);
	}

	/// <summary>
	/// The captain that level unlocks (the captain table's levelid), or null.
	/// </summary>
	public static CaptainDefBean getCaptainForLvid(int lvid)
	{
		return CaptainDef.datas.Find(c => c.levelid == lvid);
	}

	/// <summary>
	/// Energy refills by itself up to this.
	/// </summary>
	public static int getMaxEnergy()
	{
		return 10;
	}

	/// <summary>
	/// Sail experience for a pirate ship: its ship id, so a bigger ship gives more.
	/// </summary>
	public static int getPirateShipExp(int shipid)
	{
		return shipid;
	}

	/// <summary>
	/// The stops of the voyage, the same for every level: 0 open sea, 1 a stop, 2 a port (GameData
	/// counts the ports it has passed as PortNum and leaves the last five entries out).
	/// </summary>
	public static List<int> getPortTypes(int levelid)
	{
		return new List<int> { 0, 1, 2, 1, 1, 2, 1, 1, 2, 0, 0, 0, 0, 0 };
	}

	/// <summary>
	/// The weapon table's row of that id, or null.
	/// </summary>
	public static WeaponDefBean getWeaponItem(int id)
	{
		return WeaponDef.datas.Find(w => w.id == id);
	}

	public static int getWeaponItemAtt(int id)
	{
		return getWeaponItem(id).att;
	}

	public static string getWeaponItemImg(int id)
	{
		return getWeaponItem(id).img;
	}

	public static string getWeaponItemName(int id)
	{
		return getWeaponItem(id).name;
	}

	/// <summary>
	/// The weapon's EnumShipItem as int.
	/// </summary>
	public static int getWeaponItemType(int id)
	{
		return getWeaponItem(id).type;
	}
}
