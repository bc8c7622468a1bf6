/// <summary>
/// The device archive: the device the purchases belong to.
/// </summary>
public class GamePro : SerializableBean
{
	public string uuid;

	public void init()
	{
		throw new System.NotImplementedException();
	}

	public void Save()
	{
		throw new System.NotImplementedException();
	}
}
