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

	public HeroDefBean getHeroBean()
	{
		throw new System.NotImplementedException();
	}
}
