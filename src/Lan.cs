/// <summary>
/// Language texts.
/// </summary>
public class Lan
{
	public static string[] Common;
}
