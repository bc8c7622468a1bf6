using System;

/// <summary>
/// Runs an action on the main thread. HttpUtil calls it from its coroutines, which already run
/// there, so the action runs at once.
/// </summary>
public class Loom
{
	public static void RunFunction(Action a)
	{
		a ();
	}
}
