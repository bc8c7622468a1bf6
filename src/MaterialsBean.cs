/// <summary>
/// The materials held by a building.
/// </summary>
public class MaterialsBean : SerializableBean
{
	public int water;
	public int meat;
	public int timber;

	public bool isNull()
	{
		throw new System.NotImplementedException();
	}

	public bool isExistGoods()
	{
		throw new System.NotImplementedException();
	}
}
