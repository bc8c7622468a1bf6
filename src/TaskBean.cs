using System.Collections.Generic;

/// <summary>
/// The tasks of one level.
/// </summary>
public class TaskBean : SerializableBean
{
	public List<TaskInfoBean> lists = new List<TaskInfoBean>();

	public void setlevelid(int id)
	{
		throw new System.NotImplementedException();
	}

	public int getap()
	{
		throw new System.NotImplementedException();
	}
}
