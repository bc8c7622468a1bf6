using UnityEngine;

/// <summary>
/// Global settings.
/// </summary>
public class Statics
{
	public static bool isDebug = false;
	public static bool isPrint = false;
	public static bool isGoogle = false;
	public static bool isHight = false;
	public static bool islizhe = false;

	public static string mainArchivePath = "archive/";
	public static string CountryPath = "country/";

	/// <summary>
	/// Computed on each read, so it follows the persistent folder.
	/// </summary>
	public static string applicationpath
	{
		get { return Application.persistentDataPath + "/"; }
	}

	public static bool isCN()
	{
		throw new System.NotImplementedException();
	}

	public static bool isEN()
	{
		throw new System.NotImplementedException();
	}
}
