using UnityEngine;

/// <summary>
/// Base of the pages.
/// </summary>
public class PageBase : BaseObject
{
	public virtual void PageAwake()
	{
		throw new System.NotImplementedException();
	}

	public virtual void PageStart()
	{
		throw new System.NotImplementedException();
	}

	public virtual void PageUpate()
	{
		throw new System.NotImplementedException();
	}

	public void endAni(GameObject page, PageCallBack callback, float time)
	{
		throw new System.NotImplementedException();
	}

	public void setdepbase(int dep)
	{
		throw new System.NotImplementedException();
	}
}
