using UnityEngine;

/// <summary>
/// The page where the player chooses a name.
/// </summary>
public class PageNewName : MonoBehaviour
{
	public void startani()
	{
		throw new System.NotImplementedException();
	}
}
