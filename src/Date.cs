using System;

/// <summary>
/// A time in milliseconds as a DateTime.
/// </summary>
public class Date
{
	public DateTime dataTime;

	/// <summary>
	/// ms is Unix time in milliseconds; dataTime is that moment in local time.
	/// </summary>
	public Date(long ms)
	{
		dataTime = DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
	}
}
