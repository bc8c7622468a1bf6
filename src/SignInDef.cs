using System.Collections.Generic;

/// <summary>
/// The sign-in table: one row a day of the sign-in cycle, from /def/SignIn.bin.
/// </summary>
public class SignInDef
{
	public static List<SignInDefBean> datas = new List<SignInDefBean>();

	/// <summary>
	/// Clears the list first; load(JavaReader) alone appends to it.
	/// </summary>
	public static List<SignInDefBean> load()
	{
		datas.Clear();
		return load(PlatformTools.getStreamingAssetsData("/def/SignIn.bin"));
	}

	/// <summary>
	/// Each row: the day's id.
	/// </summary>
	public static List<SignInDefBean> load(JavaReader din)
	{
		return JavaReader.readTable(din, datas, r =>
		{
			SignInDefBean c = new SignInDefBean();
			c.id = r.readInt();
			return c;
		});
	}
}
