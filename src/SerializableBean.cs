/// <summary>
/// Base of the saved beans: writes and reads the bean's public fields.
/// </summary>
public class SerializableBean
{
	public SerializableBean()
	{
	}

	public byte[] getData()
	{
		throw new System.NotImplementedException();
	}

	public void read(byte[] b)
	{
		throw new System.NotImplementedException();
	}

	public void read(JavaReader r)
	{
		throw new System.NotImplementedException();
	}
}
