/// <summary>
/// A ship item and how many the player has.
/// </summary>
public class ShipItemBean : SerializableBean
{
	public int id;
	public int num;
}
