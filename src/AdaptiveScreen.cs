/// <summary>
/// The notch of the screen, for the screen fitting. This screen has none.
/// </summary>
public class AdaptiveScreen
{
	public static bool isFringeScreen = false;
	public static int frigePixel = 0;
}
