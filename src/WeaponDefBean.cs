/// <summary>
/// One row of the weapon table.
/// </summary>
public class WeaponDefBean
{
	public int id;
	public string name;
	public string img;
	public int type;
	public int att;
	public int gun;
	public float gunadd;
	public float attadd;
	public int lvmax;
	public AntiCrackNum pirce;
	public AntiCrackNum upgrade;
}
