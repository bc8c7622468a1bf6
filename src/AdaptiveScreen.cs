/// <summary>
/// The notch of the screen, for the screen fitting.
/// </summary>
public class AdaptiveScreen
{
	public static bool isFringeScreen;
	public static int frigePixel;
}
