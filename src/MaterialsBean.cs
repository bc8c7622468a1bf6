/// <summary>
/// The materials held by a building, and the goods it may hold.
/// </summary>
public class MaterialsBean : SerializableBean
{
	public int water;
	public int meat;
	public int timber;
	public int goods;

	public bool isNull()
	{
		return water <= 0 && meat <= 0 && timber <= 0 && goods <= 0;
	}

	public bool isExistGoods()
	{
		return goods > 0;
	}
}
