using UnityEngine;
using Spine.Unity;

/// <summary>
/// A spine animation shown in the NGUI interface.
/// </summary>
public class UISpineAni : MonoBehaviour
{
	public spinetype type;
	private int dep;
	private SkeletonAnimation mAnimation;

	/// <summary>
	/// The SkeletonAnimation on the same object, added on first use: a parent's Awake may call
	/// setSpineAni before this object's own Awake has run.
	/// </summary>
	public SkeletonAnimation animation
	{
		get
		{
			if (mAnimation == null)
			{
				mAnimation = GetComponent<SkeletonAnimation>();
			}
			if (mAnimation == null)
			{
				mAnimation = gameObject.AddComponent<SkeletonAnimation>();
			}
			return mAnimation;
		}
	}

	/// <summary>
	/// Applies the kept depth again, to the object's UIPanel if it has one.
	/// </summary>
	public void refredep()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = dep;
		}
	}

	public void setdep(int dep)
	{
		this.dep = dep;
		refredep();
	}

	/// <summary>
	/// Picks the skeleton of the type (the stand-in has no skeleton data, so the type is only kept)
	/// and whether its animations loop.
	/// </summary>
	public void setSpineAni(spinetype type, bool loop)
	{
		this.type = type;
		animation.loop = loop;
	}
}
