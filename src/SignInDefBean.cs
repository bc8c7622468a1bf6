/// <summary>
/// One row of the sign-in table.
/// </summary>
public class SignInDefBean
{
	public int id;
}
