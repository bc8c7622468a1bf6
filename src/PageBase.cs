using UnityEngine;

/// <summary>
/// Base of the pages: Awake, Start and Update run PageAwake, PageStart and PageUpate.
/// </summary>
public class PageBase : BaseObject
{
	void Awake()
	{
		PageAwake();
	}

	void Start()
	{
		PageStart();
	}

	void Update()
	{
		PageUpate();
	}

	public virtual void PageAwake()
	{
	}

	public virtual void PageStart()
	{
	}

	public virtual void PageUpate()
	{
	}

	/// <summary>
	/// Closes the page: it shrinks away over time, is given back, and then the callback runs.
	/// </summary>
	public void endAni(GameObject page, PageCallBack callback, float time)
	{
		var tween = DoTweenUtil.DOScale(page, 0, time);
		tween.onComplete += () =>
		{
			page.transform.localScale = Vector3.one;
			DestroyEx();
			if (callback != null)
			{
				callback();
			}
		};
	}

	public void setdepbase(int dep)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = dep;
		}
	}
}
