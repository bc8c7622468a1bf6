using System;

/// <summary>
/// Tools.
/// </summary>
public class Tool
{
	/// <summary>
	/// The bytes as hexadecimal.
	/// </summary>
	public static string bytestostring(byte[] b)
	{
		return Convert.ToHexString(b);
	}

	public static byte[] getbytes(string s)
	{
		return Convert.FromHexString(s);
	}

	/// <summary>
	/// Unix time in milliseconds.
	/// </summary>
	public static long currentTimeMillis()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// The server's time when it has been received, else this machine's.
	/// </summary>
	public static long currentTimeMillsHttp()
	{
		TimeBean tb = LocalDataPrefs.gettimebean();
		return tb != null ? tb.gettime() : currentTimeMillis();
	}

	/// <summary>
	/// From min up to but not including max.
	/// </summary>
	public static int getRandomInt(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// Milliseconds as "MM:SS".
	/// </summary>
	public static string mmToTimeMMSS(int ms)
	{
		return (ms / 60000).ToString("D2") + ":" + (ms / 1000 % 60).ToString("D2");
	}
}
