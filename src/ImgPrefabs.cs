using UnityEngine;

/// <summary>
/// A single flying image (coins, energy).
/// </summary>
public class ImgPrefabs : BaseObject
{
	public UISprite img;

	public void MoveTo(Vector3 from, Vector3 to, PageCallBack callback, bool b)
	{
		throw new System.NotImplementedException();
	}

	public void setimg(string name)
	{
		throw new System.NotImplementedException();
	}
}
