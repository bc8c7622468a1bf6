using UnityEngine;

/// <summary>
/// The building information page.
/// </summary>
public class BuildInfo : MonoBehaviour
{
	public void setBuildInfo(BuildBase build)
	{
		throw new System.NotImplementedException();
	}
}
