/*
 * Holds serializable data for a port: ship and materials records and integer map cells, which the
 * constructor sets to -1 instead of 0.
 */
using UnityEngine;

public class PortDataBean:SerializableBean {
	public ShipData  buildshipData;
	public MaterialsBean materialBean;
	public int portType;
	public int mapcell1x;
	public int mapcell1y;
	public int mapcell2x;
	public int mapcell2y;
	public int portdep;
	public int dir;
	public bool isleave;
	public int pirateNum;

	public PortDataBean():base(){
		mapcell1x = -1;
		mapcell1y = -1;
		mapcell2x = -1;
		mapcell2y = -1;

	}
}
