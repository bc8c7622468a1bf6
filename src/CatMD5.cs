/// <summary>
/// MD5.
/// </summary>
public class CatMD5
{
	public static byte[] getMD5(string s)
	{
		throw new System.NotImplementedException();
	}
}
