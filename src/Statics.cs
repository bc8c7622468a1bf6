using System.Globalization;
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

	/// <summary>
	/// The stored language: 0 Chinese, 1 English; never stored (-1), Chinese when the system's
	/// UI language is, else English.
	/// </summary>
	private static int lan()
	{
		int lan = LocalDataPrefs.getLan();
		if (lan == -1)
		{
			return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? 0 : 1;
		}
		return lan;
	}

	public static bool isCN()
	{
		return lan() == 0;
	}

	public static bool isEN()
	{
		return lan() == 1;
	}
}
