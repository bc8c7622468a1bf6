/// <summary>
/// The device archive: the device the purchases belong to.
/// </summary>
public class GamePro : SerializableBean
{
	public string uuid;

	/// <summary>
	/// Binds to this device.
	/// </summary>
	public void init()
	{
		uuid = LocalDataPrefs.UUID;
	}

	public void Save()
	{
		LocalDataPrefs.SaveGameData(this, "GamePro1");
	}
}
