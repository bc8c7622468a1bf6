using System;

/// <summary>
/// Runs an action on the main thread.
/// </summary>
public class Loom
{
	public static void RunFunction(Action a)
	{
		throw new System.NotImplementedException();
	}
}
