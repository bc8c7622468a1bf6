using UnityEngine;

/// <summary>
/// A rising number or icon over a building or the ship.
/// </summary>
public class HpEffect : MonoBehaviour
{
	public void setFoodImg(int num)
	{
		throw new System.NotImplementedException();
	}

	public void setGunImg(int num)
	{
		throw new System.NotImplementedException();
	}

	public void setLab(int num, int dep, string color)
	{
		throw new System.NotImplementedException();
	}

	public void setLabstr(string str, int dep, string color)
	{
		throw new System.NotImplementedException();
	}

	public void setTimerImg(int num)
	{
		throw new System.NotImplementedException();
	}

	public void setWaterImg(int num)
	{
		throw new System.NotImplementedException();
	}

	public void startAni(Vector3 pos, float delay, int offy = 0)
	{
		throw new System.NotImplementedException();
	}

	public void startBossAni(Vector3 pos, float delay)
	{
		throw new System.NotImplementedException();
	}
}
