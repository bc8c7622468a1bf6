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

	/// <summary>
	/// Makes the folder and an empty file.
	/// </summary>
	public void create()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.Create(path).Dispose();
	}

	public byte[] getData()
	{
		return File.ReadAllBytes(path);
	}

	public void write(byte[] b)
	{
		File.WriteAllBytes(path, b);
	}
}
