using System.Collections.Generic;

/// <summary>
/// The sign-in table.
/// </summary>
public class SignInDef
{
	public static List<SignInDefBean> datas = new List<SignInDefBean>();
}
