/// <summary>
/// A captain owned by the player.
/// </summary>
public class CaptainBean : SerializableBean
{
	public int capid;
	public AntiCrackNum lv = new AntiCrackNum();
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
		isbuy = true;
	}

	/// <summary>
	/// One level up, stopping at the captain's lvmax.
	/// </summary>
	public void lvup()
	{
		if (lv.getValue() < LevelData.getCaptain(capid).lvmax)
		{
			lv.addValue(1);
		}
	}

	public int getCaptainType()
	{
		return LevelData.getCaptain(capid).type;
	}
}
