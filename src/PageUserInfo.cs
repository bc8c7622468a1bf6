using UnityEngine;

/// <summary>
/// The page showing one player's information.
/// </summary>
public class PageUserInfo : MonoBehaviour
{
	public void initdata(string imei)
	{
		throw new System.NotImplementedException();
	}
}
