/*
 * Holds serializable data for a ship: its direction and current and previous map cells.
 */
using UnityEngine;

public class ShipDataBean :SerializableBean{
	public ShipData shipData;
	public int shipdir;
	public int mapcellx;
	public int mapcelly;
	public int beforex;
	public int beforey;
}
