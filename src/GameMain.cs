using UnityEngine;

/// <summary>
/// The scene's one object, which the engine starts.
/// </summary>
public class GameMain : MonoBehaviour
{
	public static GameMain instance;

	public void printlog(string str)
	{
		throw new System.NotImplementedException();
	}

	public void StartCoroutinenext(PageCallBack callback)
	{
		throw new System.NotImplementedException();
	}
}
