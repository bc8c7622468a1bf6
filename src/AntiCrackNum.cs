/// <summary>
/// A tamper-resistant int.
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
		throw new System.NotImplementedException();
	}

	public void addValue(int v)
	{
		throw new System.NotImplementedException();
	}

	public void subValue(int v)
	{
		throw new System.NotImplementedException();
	}
}
