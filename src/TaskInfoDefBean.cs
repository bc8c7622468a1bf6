/// <summary>
/// One row of the task table.
/// </summary>
public class TaskInfoDefBean
{
	public int tasktype;
	public AntiCrackNum targetvalue;
	public AntiCrackNum money;
	public AntiCrackNum energy;

	public string getcontent()
	{
		throw new System.NotImplementedException();
	}
}
