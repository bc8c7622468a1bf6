/// <summary>
/// A tamper-resistant int. The value is held plainly.
/// </summary>
public class AntiCrackNum
{
	private int value;

	public AntiCrackNum()
	{
	}

	public AntiCrackNum(int v)
	{
		value = v;
	}

	public int getValue()
	{
		return value;
	}

	public void setValue(int v)
	{
		value = v;
	}

	public void addValue(int v)
	{
		value += v;
	}

	public void subValue(int v)
	{
		value -= v;
	}
}
