/// <summary>
/// Progress of one level task.
/// </summary>
public class TaskInfoBean : SerializableBean
{
	public int type;
	public int value;
}
