/// <summary>
/// Version strings from the Info reply, stored through LocalDataPrefs.setVersionInfo.
/// </summary>
public class VersionInfo
{
	public VersionInfo ()
	{
	}

	public string version {get;set;}

	public string min_version {get;set;}

	public string ban_version {get;set;}
}
