/// <summary>
/// One row of the build table.
/// </summary>
public class BuildDefBean
{
	/// <summary>
	/// id is the only column typed as a number; every other column, name included, is kept as a
	/// string, so any count or flag in it is still text when read from this row.
	/// </summary>
	public int id;
	public string Volcano;
	public string Land;
	public string Pirate;
	public string Lighthouse;
	public string Wood;
	public string Reef;
	public string Vortex;
	public string Animal;
	public string Goods;
	public string Treasure;
	public string Fishs;
	public string Village;
	public string Shark;
	public string Battery;
	public string Unknown;
	public string Light;
	public string Bottle;
	public string Shovel;
	public string Shipwrecks;
	public string Lifeboat;
	public string Dolphin;
	public string ad;
	public string BuildBarracks;
	public string BuildTavern;
	public string AutoRefresh;
	public string name;
}
