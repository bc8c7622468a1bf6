/// <summary>
/// Language texts: Chinese when Statics.isCN, else English. Only the entries the code reads are
/// filled; the others are empty.
/// </summary>
public class Lan
{
	static string[] CommonCN = texts("体力 -10", "体力 -10", "补给消耗减半，体力 -1", "补给消耗减半，体力 -1", "补给消耗恢复，体力 +1");
	static string[] CommonEN = texts("Vigour -10", "Vigour -10", "Supplies used at half rate, vigour -1", "Supplies used at half rate, vigour -1", "Supplies used at full rate, vigour +1");

	public static string[] Common
	{
		get { return Statics.isCN() ? CommonCN : CommonEN; }
	}

	/// <summary>
	/// The Common table with the entries 4, 5, 8, 9 and 38 (SupplyTipBuff's notices) given.
	/// </summary>
	static string[] texts(string t4, string t5, string t8, string t9, string t38)
	{
		string[] common = new string[39];
		for (int i = 0; i < common.Length; i++)
		{
			common[i] = string.Empty;
		}
		common[4] = t4;
		common[5] = t5;
		common[8] = t8;
		common[9] = t9;
		common[38] = t38;
		return common;
	}
}
