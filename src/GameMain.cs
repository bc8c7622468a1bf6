using System.Collections;
using UnityEngine;

/// <summary>
/// The scene's one object, which the engine starts.
/// </summary>
public class GameMain : MonoBehaviour
{
	public static GameMain instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Logs in debug builds only.
	/// </summary>
	public void printlog(string str)
	{
		if (Statics.isDebug)
		{
			Debug.Log(str);
		}
	}

	/// <summary>
	/// Runs the callback on the next frame.
	/// </summary>
	public void StartCoroutinenext(PageCallBack callback)
	{
		StartCoroutine(next(callback));
	}

	IEnumerator next(PageCallBack callback)
	{
		yield return null;
		callback();
	}
}
