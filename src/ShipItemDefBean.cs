/// <summary>
/// One row of the ship item table.
/// </summary>
public class ShipItemDefBean
{
	public int id;
}
