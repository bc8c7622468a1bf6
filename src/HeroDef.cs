using System.Collections.Generic;

/// <summary>
/// The hero table.
/// </summary>
public class HeroDef
{
	public static List<HeroDefBean> datas = new List<HeroDefBean>();
}
