/// <summary>
/// Ship item types, compared through GetHashCode() with WeaponItemBean.gettype().
/// </summary>
public enum EnumShipItem
{
	Armor,
	gun,
	lamp,
}
