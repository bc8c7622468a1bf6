using UnityEngine;
using DG.Tweening;

/// <summary>
/// The page where the player chooses a name: OK keeps the typed name, tells the views and closes.
/// </summary>
public class PageNewName : PageBase
{
	GameObject page;
	UIInput input;

	public override void PageAwake()
	{
		page = transform.Find("page").gameObject;
		input = transform.Find("page/input").GetComponent<UIInput>();
	}

	public override void PageStart()
	{
		UIEventListener.Get(transform.Find("page/btnok").gameObject).onClick += (p) =>
		{
			LocalDataPrefs.setName(input.value);
			EventUtil.Instance.RefreNameEvent();
			endAni(page, null, 0.3f);
		};
	}

	/// <summary>
	/// The page grows in from nothing.
	/// </summary>
	public void startani()
	{
		page.transform.localScale = Vector3.zero;
		DoTweenUtil.DOScale(page, 1, 0.3f).SetEase(Ease.OutBack);
	}
}
