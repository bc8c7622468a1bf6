using System;

/// <summary>
/// A time in milliseconds as a DateTime.
/// </summary>
public class Date
{
	public DateTime dataTime;

	public Date(long ms)
	{
		throw new System.NotImplementedException();
	}
}
