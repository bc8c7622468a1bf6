using UnityEngine;

/// <summary>
/// Fits interface objects to the screen.
/// </summary>
public class AdaptiveUI
{
	/// <summary>
	/// The interface is laid out for this screen, so only a top object on a notched screen (b)
	/// moves: down by the notch height.
	/// </summary>
	public static void adjustAdapter(GameObject obj, AdaptiveType type, object arg, bool b)
	{
		if (type == AdaptiveType.TYPE_TOP && b)
		{
			Vector3 pos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(pos.x, pos.y - AdaptiveScreen.frigePixel, pos.z);
		}
	}
}
