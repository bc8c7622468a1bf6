/// <summary>
/// A hero owned by the player.
/// </summary>
public class HeroBean : SerializableBean
{
	public int heroid;
	public bool isbuy;

	public HeroBean()
		: base()
	{
	}

	public HeroBean(int heroid)
		: base()
	{
		this.heroid = heroid;
	}

	/// <summary>
	/// The hero's row of the hero table, or null.
	/// </summary>
	public HeroDefBean getHeroBean()
	{
		return HeroDef.datas.Find(h => h.id == heroid);
	}
}
