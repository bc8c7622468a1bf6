using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// DOTween helpers.
/// </summary>
public class DoTweenUtil
{
	public static Tweener DoLiner(float from, float to, float t, Action<float> update)
	{
		throw new System.NotImplementedException();
	}

	public static Tweener DOLocalMove(GameObject go, Vector3 to, float t)
	{
		throw new System.NotImplementedException();
	}

	public static Tweener DOLocalMoveX(GameObject go, float to, float t)
	{
		throw new System.NotImplementedException();
	}

	public static Tweener DOLocalMoveY(GameObject go, float to, float t)
	{
		throw new System.NotImplementedException();
	}

	public static Tweener DOScale(GameObject go, float to, float t)
	{
		throw new System.NotImplementedException();
	}

	public static Tweener DOScale(GameObject go, Vector3 to, float t)
	{
		throw new System.NotImplementedException();
	}
}
