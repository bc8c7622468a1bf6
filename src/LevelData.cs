using System.Collections.Generic;

/// <summary>
/// Accessors over the definition tables.
/// </summary>
public class LevelData
{
	public static long getAddEnergyTime()
	{
		throw new System.NotImplementedException();
	}

	public static long getAddGiftTime()
	{
		throw new System.NotImplementedException();
	}

	public static BuildInfoDefBean getBuildInfo(int type)
	{
		throw new System.NotImplementedException();
	}

	public static CaptainDefBean getCaptain(int id)
	{
		throw new System.NotImplementedException();
	}

	public static CaptainDefBean getCaptainForLvid(int lvid)
	{
		throw new System.NotImplementedException();
	}

	public static int getMaxEnergy()
	{
		throw new System.NotImplementedException();
	}

	public static int getPirateShipExp(int shipid)
	{
		throw new System.NotImplementedException();
	}

	public static List<int> getPortTypes(int levelid)
	{
		throw new System.NotImplementedException();
	}

	public static WeaponDefBean getWeaponItem(int id)
	{
		throw new System.NotImplementedException();
	}

	public static int getWeaponItemAtt(int id)
	{
		throw new System.NotImplementedException();
	}

	public static string getWeaponItemImg(int id)
	{
		throw new System.NotImplementedException();
	}

	public static string getWeaponItemName(int id)
	{
		throw new System.NotImplementedException();
	}

	public static int getWeaponItemType(int id)
	{
		throw new System.NotImplementedException();
	}
}
