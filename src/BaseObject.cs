using UnityEngine;

/// <summary>
/// Base of the game's views and pages. Prefabs.addObj hands them out and takes them back, so an
/// object may be shown many times: ShowInit readies it each time, DestroyEx gives it back.
/// </summary>
public class BaseObject : MonoBehaviour
{
	/// <summary>
	/// Runs each time Prefabs.addObj hands the object out, new or reused, after Awake.
	/// </summary>
	public virtual void ShowInit()
	{
		refreLan();
	}

	/// <summary>
	/// Hides the object and gives it back to Prefabs for the next addObj of the same prefab.
	/// </summary>
	public virtual void DestroyEx()
	{
		Prefabs.recycle(gameObject);
	}

	/// <summary>
	/// Sets the texts and images of the current language.
	/// </summary>
	public virtual void refreLan()
	{
	}
}
