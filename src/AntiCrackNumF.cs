/// <summary>
/// A tamper-resistant float. The value is held plainly.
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

	/// <summary>
	/// The value with its fraction cut off.
	/// </summary>
	public int getIntValue()
	{
		return (int)value;
	}

	public void addValue(float v)
	{
		value += v;
	}

	public void subValue(float v)
	{
		value -= v;
	}
}
