/*
 * Serializable per-level record holding a username and counters for gold, ship experience,
 * pirates, days, events and a sum.
 */
using LitJson;
using UnityEngine;
/// <summary>
/// Level archives.关卡档案基类
/// </summary>
public class LevelArchives:SerializableBean
{
    public string username=string.Empty;
    public int goldnum;
    public int shipexp;
    public int piratenum;
    public int daynum;
    public int eventnum;
    public int sumnum;
    public LevelArchives() :base()
	{
	}
    
}
