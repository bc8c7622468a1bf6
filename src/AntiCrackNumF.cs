/// <summary>
/// A tamper-resistant float.
/// </summary>
public class AntiCrackNumF
{
	private float value;

	public AntiCrackNumF()
	{
	}

	public AntiCrackNumF(float v)
	{
		value = v;
	}

	public float getValue()
	{
		return value;
	}

	public int getIntValue()
	{
		throw new System.NotImplementedException();
	}

	public void addValue(float v)
	{
		throw new System.NotImplementedException();
	}

	public void subValue(float v)
	{
		throw new System.NotImplementedException();
	}
}
