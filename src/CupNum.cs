/// <summary>
/// Cups won on one day.
/// </summary>
public class CupNum : SerializableBean
{
	public int day;
	public int num;
}
