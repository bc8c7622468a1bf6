/// <summary>
/// Questions about build types.
/// </summary>
public class EnumUnit
{
	/// <summary>
	/// The volcano is the one type whose effect setVisibleAni itself plays (its clock).
	/// </summary>
	public static bool BuildIsViewSpineEff(BuildType t)
	{
		return t == BuildType.BuildVolcano;
	}

	/// <summary>
	/// The land's and the building's sprite names: the land of the theme, and the type's image at the
	/// level.
	/// </summary>
	public static string[] getBuildImg(BuildType type, int value, int lv, int theme, MainMap map)
	{
		return new string[] { "land" + theme, type + "_" + lv };
	}

	public static bool isBoss3TypeElectric(BuildType t)
	{
		return t == BuildType.BuildBoss3_up || t == BuildType.BuildBoss3_down || t == BuildType.BuildBoss3_left || t == BuildType.BuildBoss3_right;
	}

	/// <summary>
	/// The bosses' bodies; their parts (the boss 2 tail, the boss 3 head and arms) are not.
	/// </summary>
	public static bool isBossType(BuildType t)
	{
		return t == BuildType.BuildBoss1 || t == BuildType.BuildBoss2 || t == BuildType.BuildBoss3 || t == BuildType.BuildBoss4;
	}

	/// <summary>
	/// The shark is shown by its spine image rather than by sprites.
	/// </summary>
	public static bool isSpineVisible(BuildType t)
	{
		return t == BuildType.BuildShark;
	}
}
