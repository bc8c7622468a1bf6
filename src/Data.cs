/// <summary>
/// Level data that has no table.
/// </summary>
public class Data
{
	/// <summary>
	/// One entry a level (GameData keeps one TaskBean each): an int[] of the targets of its tasks,
	/// indexed by task type.
	/// </summary>
	public static object[] LevelTasks = { new int[] { 3, 5, 1 }, new int[] { 5, 10, 2 }, new int[] { 8, 15, 3 } };

	/// <summary>
	/// Sail experience a building gives the first time the ship reaches it: one for every type.
	/// </summary>
	public static int getBuildSailExp(BuildType type)
	{
		return 1;
	}

	public static int getTaskSum(int levelid, int tasktype)
	{
		return ((int[])LevelTasks[levelid])[tasktype];
	}
}
