using Spine.Unity;

/// <summary>
/// Plays Spine animations.
/// </summary>
public class SpineManage
{
	public static void init()
	{
		throw new System.NotImplementedException();
	}

	public static void setAni(UISpineAni ani, string name, bool loop, int track)
	{
		throw new System.NotImplementedException();
	}

	public static void addAni(SkeletonAnimation ani, string name, bool loop, float delay, int track)
	{
		throw new System.NotImplementedException();
	}
}
