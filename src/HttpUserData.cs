/*
 * Gathers the player's gold, ship, port, level and captain choice, their weapon, ship item and
 * captain lists, and progress counters into one object for sending. Most counters from PortNum to
 * ZhenBaoNum, and shipid too, have a before-prefixed twin (PortNum with beforePortsNum) kept as a
 * separate field.
 */
using System.Collections.Generic;

/// <summary>
/// The player data sent to the server, filled by GameData.toHttpUserData.
/// </summary>
public class HttpUserData
{
	public int Gold;
	public int shipid;
	public int curPortIndex;
	public int PortNum;
	public int curlevelid;
	public int captainid;
	public string[] ShipItemId;
	public List<WeaponItemBean> ListWeaponItem;
	public List<ShipItemBean> listShipItem;
	public List<CaptainBean> listcaptain;
	public int killPirateNum;
	public int lvupWeaponNum;
	public int EventNum;
	public int GoodsNum;
	public int killBatteryNum;
	public int UseSkillNum;
	public int lvupCaptainNum;
	public int killBossNum;
	public int SailExpLv;
	public int ZhenBaoNum;
	public int beforePortsNum;
	public int beforeGoodsNum;
	public int beforekillPirateNum;
	public int beforeSailExpLv;
	public int beforelvupWeaponNum;
	public int beforeEventNum;
	public int beforekillBatteryNum;
	public int beforeUseSkillNum;
	public int beforelvupCaptainNum;
	public int beforekillBossNum;
	public int beforeshipid;
	public int beforeZhenBaoNum;
}
