using Spine.Unity;

/// <summary>
/// Plays Spine animations.
/// </summary>
public class SpineManage
{
	/// <summary>
	/// Readies the skeletons before any UISpineAni picks one. The stand-in has no skeleton data, so
	/// there is nothing to load.
	/// </summary>
	public static void init()
	{
	}

	/// <summary>
	/// Plays the animation on the view's track now, in place of what the track was playing.
	/// </summary>
	public static void setAni(UISpineAni ani, string name, bool loop, int track)
	{
		ani.animation.state.SetAnimation(track, name, loop);
	}

	/// <summary>
	/// Queues the animation on the track, after what the track plays, with the delay.
	/// </summary>
	public static void addAni(SkeletonAnimation ani, string name, bool loop, float delay, int track)
	{
		ani.state.AddAnimation(track, name, loop, delay);
	}
}
