using System.Collections.Generic;

/// <summary>
/// The task table.
/// </summary>
public class TaskInfoDef
{
	public static List<TaskInfoDefBean> datas = new List<TaskInfoDefBean>();
}
