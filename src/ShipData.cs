/// <summary>
/// A ship's data: hull points and cargo (the player's ship or a pirate's).
/// </summary>
public class ShipData : SerializableBean
{
	public int shipid;
	public int hp;
	public int maxhp;

	public void addMaxHp(int v)
	{
		throw new System.NotImplementedException();
	}

	public void addNum(Materials m, int num, bool b)
	{
		throw new System.NotImplementedException();
	}

	public void buildsubhp(int v)
	{
		throw new System.NotImplementedException();
	}

	public int getBaseAttack()
	{
		throw new System.NotImplementedException();
	}

	public float getCaptaionRepairLv()
	{
		throw new System.NotImplementedException();
	}

	public int getHeroAddMaxHp()
	{
		throw new System.NotImplementedException();
	}

	public int getHeroAttup()
	{
		throw new System.NotImplementedException();
	}

	public int getshipmaxhp()
	{
		throw new System.NotImplementedException();
	}

	public bool isCaptainRepair()
	{
		throw new System.NotImplementedException();
	}

	public void removeAndEvent(Materials m, int num)
	{
		throw new System.NotImplementedException();
	}
}
