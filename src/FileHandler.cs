/// <summary>
/// One file on disk.
/// </summary>
public class FileHandler
{
	private string path;

	public FileHandler(string path)
	{
		this.path = path;
	}

	public bool exist()
	{
		throw new System.NotImplementedException();
	}

	public void create()
	{
		throw new System.NotImplementedException();
	}

	public byte[] getData()
	{
		throw new System.NotImplementedException();
	}

	public void write(byte[] b)
	{
		throw new System.NotImplementedException();
	}
}
