using System;

// A rank list answer
[Serializable]
public class RankInfo
{
	public RankInfo ()
	{
	}
}
