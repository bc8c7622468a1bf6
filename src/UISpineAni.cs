using UnityEngine;
using Spine.Unity;

/// <summary>
/// A spine animation shown in the NGUI interface.
/// </summary>
public class UISpineAni : MonoBehaviour
{
	public SkeletonAnimation animation;

	public void refredep()
	{
		throw new System.NotImplementedException();
	}

	public void setdep(int dep)
	{
		throw new System.NotImplementedException();
	}

	public void setSpineAni(spinetype type, bool loop)
	{
		throw new System.NotImplementedException();
	}
}
