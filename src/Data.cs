/// <summary>
/// Level data.
/// </summary>
public class Data
{
	public static object[] LevelTasks;

	public static int getBuildSailExp(BuildType type)
	{
		throw new System.NotImplementedException();
	}

	public static int getTaskSum(int levelid, int tasktype)
	{
		throw new System.NotImplementedException();
	}
}
