using UnityEngine;

/// <summary>
/// A single flying image (coins, energy).
/// </summary>
public class ImgPrefabs : BaseObject
{
	public UISprite img;

	void Awake()
	{
		img = GetComponent<UISprite>();
	}

	/// <summary>
	/// Flies the image from one world position to another in half a second, then calls back.
	/// </summary>
	public void MoveTo(Vector3 from, Vector3 to, PageCallBack callback, bool b)
	{
		transform.position = from;
		var tween = DoTweenUtil.DOLocalMove(gameObject, transform.parent.InverseTransformPoint(to), 0.5f);
		tween.onComplete += () =>
		{
			if (callback != null)
			{
				callback();
			}
		};
	}

	public void setimg(string name)
	{
		img.spriteName = name;
	}
}
