/// <summary>
/// One row of the hero table.
/// </summary>
public class HeroDefBean
{
	public int id;
	public int type;
	public AntiCrackNum buyheromoney;
}
