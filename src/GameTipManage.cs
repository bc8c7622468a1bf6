/// <summary>
/// Short tips on screen.
/// </summary>
public class GameTipManage
{
	public static void ShowTips(string s)
	{
		throw new System.NotImplementedException();
	}
}
