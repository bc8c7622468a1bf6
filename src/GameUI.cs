using UnityEngine;

/// <summary>
/// The in-game interface over the map ("GameUI" in the MainMap prefab): the ship's hp, its sailing
/// experience, how many enemies can shoot at it, the repair button and the boss's hp bar.
/// </summary>
public class GameUI : MonoBehaviour
{
	private MainMap map;
	private UILabel labhp;
	private UILabel labsail;
	private UILabel labattackdis;
	private GameObject btnrepair;
	private UISprite bosshp;

	void Awake()
	{
		map = transform.parent.GetComponent<MainMap>();
		labhp = transform.Find("labhp").GetComponent<UILabel>();
		labsail = transform.Find("labsail").GetComponent<UILabel>();
		labattackdis = transform.Find("labattackdis").GetComponent<UILabel>();
		btnrepair = transform.Find("btnrepair").gameObject;
		bosshp = transform.Find("bosshp").GetComponent<UISprite>();
	}

	/// <summary>
	/// The number of live buildings that can shoot at the ship where it is.
	/// </summary>
	public void refreattackdis()
	{
		int num = 0;
		foreach (BuildBase b in map.builds)
		{
			if (!b.isDie() && b.PirateShipdata.getBaseAttack() > 0 && map.getBattleBuildToShip(b) >= 0)
			{
				num++;
			}
		}
		labattackdis.text = num.ToString();
	}

	public void refreAttribute()
	{
		ShipData data = map.getMainShip().shipData;
		labhp.text = data.hp + "/" + data.getshipmaxhp();
	}

	/// <summary>
	/// The repair button shows while a building or wreckage on the ship's cell holds timber.
	/// </summary>
	public void refrebutton()
	{
		MapCell cell = map.getMainShip().mapcell;
		BuildBase b = cell.getBuildBase() != null ? cell.getBuildBase() : cell.getwreckageBase();
		btnrepair.SetActive(b != null && b.isHaveTimer() > 0);
	}

	public void refreShipSail()
	{
		labsail.text = map.getMainShip().sailExp.ToString();
	}

	/// <summary>
	/// The hp bar of the boss on the map, hidden while there is none.
	/// </summary>
	public void setBossHpObj()
	{
		BuildBase boss = map.builds.Find(b => EnumUnit.isBossType(b.type));
		bosshp.gameObject.SetActive(boss != null);
		if (boss != null)
		{
			bosshp.fillAmount = (float)boss.PirateShipdata.hp / boss.PirateShipdata.maxhp;
		}
	}
}
