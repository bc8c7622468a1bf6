/// <summary>
/// How AdaptiveUI.adjustAdapter fits an object to the screen.
/// </summary>
public enum AdaptiveType
{
	TYPE_IMG_WIDTH,
	TYPE_LEFT,
	TYPE_RIGHT,
	TYPE_TOP,
}
