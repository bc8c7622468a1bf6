/// <summary>
/// A ship's data: hull points, attack and cargo (the player's ship or a pirate's). The player's ship
/// also keeps its crew's vigour, its hero's and captain's bonuses, and the level and hp of the
/// player's buildings.
/// </summary>
public class ShipData : SerializableBean
{
	public int shipid;
	public int hp;
	public int maxhp;
	public int attack;
	public int vigour;
	// The cargo by Materials id (hp is kept in hp).
	public int[] nums = new int[7];
	public int heroattup;
	public int heroaddmaxhp;
	public float captainrepairlv;
	public int buildlv = 1;
	public int buildhp;

	public void addMaxHp(int v)
	{
		maxhp += v;
	}

	public void addNum(Materials m, int num, bool b)
	{
		if (m == Materials.hp)
		{
			hp += num;
		}
		else
		{
			nums[m.GetHashCode()] += num;
		}
	}

	public void buildsubhp(int v)
	{
		buildhp -= v;
	}

	public int getBaseAttack()
	{
		return attack;
	}

	public float getCaptaionRepairLv()
	{
		return captainrepairlv;
	}

	public int getHeroAddMaxHp()
	{
		return heroaddmaxhp;
	}

	public int getHeroAttup()
	{
		return heroattup;
	}

	public int getshipmaxhp()
	{
		return maxhp;
	}

	public bool isCaptainRepair()
	{
		return captainrepairlv > 0f;
	}

	public void removeAndEvent(Materials m, int num)
	{
		addNum(m, -num, true);
	}
}
