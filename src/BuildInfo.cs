using UnityEngine;

/// <summary>
/// The building information page: the name and the text of the building's row in the build info
/// table, in the player's language.
/// </summary>
public class BuildInfo : PageBase
{
	private UILabel labname;
	private UILabel labcontent;

	public override void PageAwake()
	{
		labname = transform.Find("labname").GetComponent<UILabel>();
		labcontent = transform.Find("labcontent").GetComponent<UILabel>();
	}

	public void setBuildInfo(BuildBase build)
	{
		BuildInfoDefBean info = LevelData.getBuildInfo(build.gettype().GetHashCode());
		labname.text = Statics.isCN() ? info.name : info.nameen;
		labcontent.text = Statics.isCN() ? info.contentcn : info.contenten;
	}
}
