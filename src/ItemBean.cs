/// <summary>
/// An item and how many the player has.
/// </summary>
public class ItemBean : SerializableBean
{
	public int id;
	public int num;

	public ItemBean()
		: base()
	{
	}

	public ItemBean(int id, int num)
		: base()
	{
		this.id = id;
		this.num = num;
	}
}
