using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// DOTween helpers: each tween runs on the given object's transform.
/// </summary>
public class DoTweenUtil
{
	/// <summary>
	/// Runs a value from one number to another over t seconds and hands each step to update.
	/// </summary>
	public static Tweener DoLiner(float from, float to, float t, Action<float> update)
	{
		float value = from;
		return DOTween.To(() => value, v => { value = v; update(v); }, to, t).SetEase(Ease.Linear);
	}

	public static Tweener DOLocalMove(GameObject go, Vector3 to, float t)
	{
		return go.transform.DOLocalMove(to, t);
	}

	public static Tweener DOLocalMoveX(GameObject go, float to, float t)
	{
		return go.transform.DOLocalMoveX(to, t);
	}

	public static Tweener DOLocalMoveY(GameObject go, float to, float t)
	{
		return go.transform.DOLocalMoveY(to, t);
	}

	public static Tweener DOScale(GameObject go, float to, float t)
	{
		return go.transform.DOScale(to, t);
	}

	public static Tweener DOScale(GameObject go, Vector3 to, float t)
	{
		return go.transform.DOScale(to, t);
	}
}
