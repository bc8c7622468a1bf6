using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, a fresh persistent-data folder and the game's static state
/// cleared, as a new start of the program would find it.
/// </summary>
static class World
{
	public static string Fresh()
	{
		Engine.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "seagame-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		ClearStatics(typeof(LocalDataPrefs), "gamedata", "gamepro", "user", "countryinfo", "versionInfo", "timebean");
		EventUtil.Instance = new EventUtil();
		return dir;
	}

	/// <summary>Forgets what the program holds in memory, as a restart does; the files stay.</summary>
	public static void ClearStatics(Type type, params string[] names)
	{
		foreach (string name in names)
		{
			type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, null);
		}
	}
}
