using UnityEngine;

/// <summary>
/// Short tips on screen.
/// </summary>
public class GameTipManage
{
	/// <summary>
	/// Shows the text above every page; it rises for a second and a half and goes away.
	/// </summary>
	public static void ShowTips(string s)
	{
		GameObject tip = PageManage.startPage(Prefabs.GameTip);
		tip.GetComponent<UILabel>().text = s;
		DoTweenUtil.DOLocalMoveY(tip, 100, 1.5f).onComplete += () =>
		{
			Prefabs.recycle(tip);
		};
	}
}
