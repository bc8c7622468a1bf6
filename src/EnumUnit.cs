/// <summary>
/// Questions about build types.
/// </summary>
public class EnumUnit
{
	public static bool BuildIsViewSpineEff(BuildType t)
	{
		throw new System.NotImplementedException();
	}

	public static string[] getBuildImg(BuildType type, int value, int lv, int theme, MainMap map)
	{
		throw new System.NotImplementedException();
	}

	public static bool isBoss3TypeElectric(BuildType t)
	{
		throw new System.NotImplementedException();
	}

	public static bool isBossType(BuildType t)
	{
		throw new System.NotImplementedException();
	}

	public static bool isSpineVisible(BuildType t)
	{
		throw new System.NotImplementedException();
	}
}
