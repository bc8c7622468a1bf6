/// <summary>
/// Tools.
/// </summary>
public class Tool
{
	public static string bytestostring(byte[] b)
	{
		throw new System.NotImplementedException();
	}

	public static byte[] getbytes(string s)
	{
		throw new System.NotImplementedException();
	}

	public static long currentTimeMillis()
	{
		return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	public static long currentTimeMillsHttp()
	{
		throw new System.NotImplementedException();
	}

	public static int getRandomInt(int min, int max)
	{
		throw new System.NotImplementedException();
	}

	public static string mmToTimeMMSS(int ms)
	{
		throw new System.NotImplementedException();
	}
}
