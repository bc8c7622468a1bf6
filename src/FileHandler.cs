using System.IO;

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
		return File.Exists(path);
	}

	public void create()
	{
		File.Create(path).Close();
	}

	public byte[] getData()
	{
		throw new System.NotImplementedException();
	}

	public void write(byte[] b)
	{
		File.WriteAllBytes(path, b);
	}
}
