using System.Collections.Generic;

/// <summary>
/// The tasks of one level.
/// </summary>
public class TaskBean : SerializableBean
{
	public List<TaskInfoBean> lists = new List<TaskInfoBean>();
	public int levelid;

	/// <summary>
	/// Binds to that level and lists its tasks (Data.LevelTasks), none done.
	/// </summary>
	public void setlevelid(int id)
	{
		levelid = id;
		lists.Clear();
		for (int i = 0; i < ((int[])Data.LevelTasks[id]).Length; i++)
		{
			TaskInfoBean info = new TaskInfoBean();
			info.type = i;
			lists.Add(info);
		}
	}

	/// <summary>
	/// How many of the level's tasks are done: progress at or above the target.
	/// </summary>
	public int getap()
	{
		return lists.FindAll(t => t.value >= Data.getTaskSum(levelid, t.type)).Count;
	}
}
