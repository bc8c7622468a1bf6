/// <summary>
/// A captain owned by the player.
/// </summary>
public class CaptainBean : SerializableBean
{
	public int capid;
	public AntiCrackNum lv;
	public bool isbuy;

	public CaptainBean()
		: base()
	{
	}

	public CaptainBean(int capid)
		: base()
	{
		this.capid = capid;
	}

	public void buy()
	{
		throw new System.NotImplementedException();
	}

	public void lvup()
	{
		throw new System.NotImplementedException();
	}

	public int getCaptainType()
	{
		throw new System.NotImplementedException();
	}
}
