using UnityEngine;

/// <summary>
/// Base of the game's views and pages.
/// </summary>
public class BaseObject : MonoBehaviour
{
	public virtual void ShowInit()
	{
		throw new System.NotImplementedException();
	}

	public virtual void DestroyEx()
	{
		throw new System.NotImplementedException();
	}

	public virtual void refreLan()
	{
		throw new System.NotImplementedException();
	}
}
