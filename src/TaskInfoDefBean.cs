/// <summary>
/// One row of the task table.
/// </summary>
public class TaskInfoDefBean
{
	public int tasktype;
	public AntiCrackNum targetvalue;
	public AntiCrackNum money;
	public AntiCrackNum energy;
	public string content;
	public string contenten;

	/// <summary>
	/// Gives an empty string when the language is neither Chinese nor English.
	/// </summary>
	public string getcontent()
	{
		return Statics.isCN() ? content : Statics.isEN() ? contenten : string.Empty;
	}
}
