/*
 * Holds serializable data for one build item: integer fields plus two lists that are created
 * empty, so they are never null on a new instance.
 */
using UnityEngine;

public class BuildItemDataBean:SerializableBean {
	public int chance;
	public int type;
	public int value;
	public int Attack;
	public int heroid = -1;
	public System.Collections.Generic.List<int> listvalues = new System.Collections.Generic.List<int>();
	public System.Collections.Generic.List<BuildPriateBean> listpirates = new System.Collections.Generic.List<BuildPriateBean>();
}
