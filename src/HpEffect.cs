using UnityEngine;
using DG.Tweening;

/// <summary>
/// A number, with a material's icon or none, that rises over a building or the ship and goes.
/// </summary>
public class HpEffect : BaseObject
{
	private UILabel lab;
	private UISprite img;

	void Awake()
	{
		lab = transform.Find("lab").GetComponent<UILabel>();
		img = transform.Find("img").GetComponent<UISprite>();
	}

	public override void ShowInit()
	{
		base.ShowInit();
		img.spriteName = string.Empty;
	}

	public void setFoodImg(int num)
	{
		img.spriteName = "food";
	}

	public void setGunImg(int num)
	{
		img.spriteName = "gunpowder";
	}

	public void setLab(int num, int dep, string color)
	{
		setLabstr(num.ToString(), dep, color);
	}

	public void setLabstr(string str, int dep, string color)
	{
		lab.setText(str, color);
		lab.depth = dep;
	}

	public void setTimerImg(int num)
	{
		img.spriteName = "timber";
	}

	public void setWaterImg(int num)
	{
		img.spriteName = "water";
	}

	/// <summary>
	/// From offy above pos, after the delay, it rises 100 over a second, then goes back to the pool.
	/// </summary>
	public void startAni(Vector3 pos, float delay, int offy = 0)
	{
		transform.localPosition = pos + new Vector3(0f, offy);
		Tweener t = DoTweenUtil.DOLocalMoveY(gameObject, pos.y + offy + 100f, 1f).SetDelay(delay);
		t.onComplete += DestroyEx;
	}

	public void startBossAni(Vector3 pos, float delay)
	{
		startAni(pos, delay);
	}
}
