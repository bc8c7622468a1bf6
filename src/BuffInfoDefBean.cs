/// <summary>
/// One row of the buff table.
/// </summary>
public class BuffInfoDefBean
{
	public int id;
	public int eventid;
	public int type;
	public int times;
	public int day;
}
