/// <summary>
/// Parses a server millisecond time and adds the local time elapsed since starttime; if the local
/// clock went backwards, it returns the stored time.
/// </summary>
public class TimeBean
{
	public long time;
	public long starttime;
	
	public TimeBean (string tt)
	{
		
		time = long.Parse (tt);
		
		starttime = Tool.currentTimeMillis ();
		
	}
	
	public long gettime ()
	{
		if (Tool.currentTimeMillis () - starttime < 0) {
			return time;
		}
		long tt = time + Tool.currentTimeMillis () - starttime;
		
		return tt;
	}

	public void refrestarttime ()
	{
		starttime = Tool.currentTimeMillis ();
	}
}
