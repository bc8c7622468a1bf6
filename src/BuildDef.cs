/*
 * Reads Build.bin from streaming assets into the static datas list as BuildDefBean rows. Each row
 * is an int id followed by twenty-six strings read with readUTF, with name last. load() clears the
 * list before reading, while load(JavaReader) adds to it.
 */
using Random = UnityEngine.Random;
using System.Collections.Generic;
using System;
using UnityEngine;
public class BuildDef
{
    public const int BYTE = 0;
    public const int SHORT = 1;
    public const int INT = 2;
    public const int STRING = 3;

    public static List<BuildDefBean> datas = new List<BuildDefBean> ();
    public static int[] types;

	public static List<BuildDefBean> load () {
		datas.Clear ();		
		JavaReader stream = PlatformTools.getStreamingAssetsData ("/def/Build.bin");
		return load (stream);
	}

	public static List<BuildDefBean> load (JavaReader din) {
		try {
			// The header holds one byte per field, and these bytes are replaced in types on every
			// load. The row reads below never consult them, so the field order is fixed by this
			// code.
			int fieldCount = din.readInt ();
			types = new int[fieldCount];
			for (int i = 0; i < types.Length; ++i) {
				types [i] = din.readByte ();
			}
			int count = din.readInt ();
			for (int l = 0; l < count; l++) {
				BuildDefBean c = new BuildDefBean ();
				// The reads must follow the file's column order exactly, because swapping two
				// lines would shift every later string into the wrong field.
				c.id = din.readInt();
				c.Volcano = din.readUTF();
				c.Land = din.readUTF();
				c.Pirate = din.readUTF();
				c.Lighthouse = din.readUTF();
				c.Wood = din.readUTF();
				c.Reef = din.readUTF();
				c.Vortex = din.readUTF();
				c.Animal = din.readUTF();
				c.Goods = din.readUTF();
				c.Treasure = din.readUTF();
				c.Fishs = din.readUTF();
				c.Village = din.readUTF();
				c.Shark = din.readUTF();
				c.Battery = din.readUTF();
				c.Unknown = din.readUTF();
				c.Light = din.readUTF();
				c.Bottle = din.readUTF();
				c.Shovel = din.readUTF();
				c.Shipwrecks = din.readUTF();
				c.Lifeboat = din.readUTF();
				c.Dolphin = din.readUTF();
				c.ad = din.readUTF();
				c.BuildBarracks = din.readUTF();
				c.BuildTavern = din.readUTF();
				c.AutoRefresh = din.readUTF();
				c.name = din.readUTF();
				datas.Add (c);
			}
			din.close ();
		} catch (Exception ex) {
			// On a read error the trace is logged and datas is returned holding only the rows
			// completed before the failure.
			UnityEngine.Debug.Log(ex.StackTrace);
		}
		return datas;
	}
	
}
