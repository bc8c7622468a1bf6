using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5.
/// </summary>
public class CatMD5
{
	/// <summary>
	/// The MD5 of the UTF-8 bytes of s.
	/// </summary>
	public static byte[] getMD5(string s)
	{
		return MD5.HashData(Encoding.UTF8.GetBytes(s));
	}
}
