/*
 * Reads the BuffInfo.bin table from streaming assets into the shared static datas list. Each row
 * becomes one BuffInfoDefBean holding five int fields.
 */
using Random = UnityEngine.Random;
using System.Collections.Generic;
using System;
using UnityEngine;
public class BuffInfoDef
{
    public const int BYTE = 0;
    public const int SHORT = 1;
    public const int INT = 2;
    public const int STRING = 3;

    public static List<BuffInfoDefBean> datas = new List<BuffInfoDefBean> ();
    public static int[] types;

	public static List<BuffInfoDefBean> load () {
		// Clearing here stops repeat loads from stacking rows, while calling load(JavaReader) on
		// its own appends to whatever datas already holds.
		datas.Clear ();		
		JavaReader stream = PlatformTools.getStreamingAssetsData ("/def/BuffInfo.bin");
		return load (stream);
	}

	public static List<BuffInfoDefBean> load (JavaReader din) {
		try {
			int fieldCount = din.readInt ();
			types = new int[fieldCount];
			for (int i = 0; i < types.Length; ++i) {
				types [i] = din.readByte ();
			}
			// The row count comes after the per-field type bytes. A read error is logged and
			// leaves datas holding the rows read so far.
			int count = din.readInt ();
			for (int l = 0; l < count; l++) {
				BuffInfoDefBean c = new BuffInfoDefBean ();
				c.id = din.readInt();
				c.eventid = din.readInt();
				c.type = din.readInt();
				c.times = din.readInt();
				c.day = din.readInt();
				datas.Add (c);
			}
			din.close ();
		} catch (Exception ex) {
			UnityEngine.Debug.Log(ex.StackTrace);
		}
		return datas;
	}

	
}
