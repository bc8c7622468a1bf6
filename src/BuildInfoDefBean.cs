/// <summary>
/// One row of the build info table.
/// </summary>
public class BuildInfoDefBean
{
	public int id;
	public string name;
	public string contentcn;
	public string contenten;
	public string nameimg;
	public int type;
	public string nameen;
	public int lvmax;
	public int lvmoney;
	public int lvmoneyup;
	public int weapons;
	public float weaponsup;
	public int dayaddhp;
	public float dayaddhplvup;
	public int lvupaddhp;
	public int lvupaddatt;
}
