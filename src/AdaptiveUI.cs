using UnityEngine;

/// <summary>
/// Fits interface objects to the screen.
/// </summary>
public class AdaptiveUI
{
	public static void adjustAdapter(GameObject obj, AdaptiveType type, object arg, bool b)
	{
		throw new System.NotImplementedException();
	}
}
