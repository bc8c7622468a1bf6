/*
 * Loads BuildInfo.bin into the static datas list as BuildInfoDefBean rows. Each row mixes ints,
 * strings and two floats, read in a fixed order. load() clears the list first, and
 * load(JavaReader) appends.
 */
using Random = UnityEngine.Random;
using System.Collections.Generic;
using System;
using UnityEngine;
public class BuildInfoDef
{
    public const int BYTE = 0;
    public const int SHORT = 1;
    public const int INT = 2;
    public const int STRING = 3;

    public static List<BuildInfoDefBean> datas = new List<BuildInfoDefBean> ();
    public static int[] types;

	public static List<BuildInfoDefBean> load () {
		datas.Clear ();		
		JavaReader stream = PlatformTools.getStreamingAssetsData ("/def/BuildInfo.bin");
		return load (stream);
	}

	public static List<BuildInfoDefBean> load (JavaReader din) {
		try {
			// The header is an int count followed by that many one-byte codes, which are kept in
			// types. Only after these does the row count appear.
			int fieldCount = din.readInt ();
			types = new int[fieldCount];
			for (int i = 0; i < types.Length; ++i) {
				types [i] = din.readByte ();
			}
			int count = din.readInt ();
			for (int l = 0; l < count; l++) {
				BuildInfoDefBean c = new BuildInfoDefBean ();
				// The reads track the file's columns, so weaponsup and dayaddhplvup must stay
				// readFloat and every other field must keep its int or string read. Any change
				// pushes each later value out of step.
				c.id = din.readInt();
				c.name = din.readUTF();
				c.contentcn = din.readUTF();
				c.contenten = din.readUTF();
				c.nameimg = din.readUTF();
				c.type = din.readInt();
				c.nameen = din.readUTF();
				c.lvmax = din.readInt();
				c.lvmoney = din.readInt();
				c.lvmoneyup = din.readInt();
				c.weapons = din.readInt();
				c.weaponsup = din.readFloat();
				c.dayaddhp = din.readInt();
				c.dayaddhplvup = din.readFloat();
				c.lvupaddhp = din.readInt();
				c.lvupaddatt = din.readInt();
				datas.Add (c);
			}
			din.close ();
		} catch (Exception ex) {
			UnityEngine.Debug.Log(ex.StackTrace);
		}
		return datas;
	}
	
}
