using System.Collections.Generic;

/// <summary>
/// The task table, from /def/TaskInfo.bin.
/// </summary>
public class TaskInfoDef
{
	public static List<TaskInfoDefBean> datas = new List<TaskInfoDefBean>();

	/// <summary>
	/// Clears the list first; load(JavaReader) alone appends to it.
	/// </summary>
	public static List<TaskInfoDefBean> load()
	{
		datas.Clear();
		return load(PlatformTools.getStreamingAssetsData("/def/TaskInfo.bin"));
	}

	/// <summary>
	/// Each row: task type, target, gold, energy, the Chinese and the English text. Each type's rows come in ascending order of target (PageTaskLists takes the first match).
	/// </summary>
	public static List<TaskInfoDefBean> load(JavaReader din)
	{
		return JavaReader.readTable(din, datas, r =>
		{
			TaskInfoDefBean c = new TaskInfoDefBean();
			c.tasktype = r.readInt();
			c.targetvalue = new AntiCrackNum(r.readInt());
			c.money = new AntiCrackNum(r.readInt());
			c.energy = new AntiCrackNum(r.readInt());
			c.content = r.readUTF();
			c.contenten = r.readUTF();
			return c;
		});
	}
}
