using UnityEngine;

/// <summary>
/// The in-game interface over the map (returned by MainMap.getGameUI).
/// </summary>
public class GameUI : MonoBehaviour
{
	public void refreattackdis()
	{
		throw new System.NotImplementedException();
	}

	public void refreAttribute()
	{
		throw new System.NotImplementedException();
	}

	public void refrebutton()
	{
		throw new System.NotImplementedException();
	}

	public void refreShipSail()
	{
		throw new System.NotImplementedException();
	}

	public void setBossHpObj()
	{
		throw new System.NotImplementedException();
	}
}
