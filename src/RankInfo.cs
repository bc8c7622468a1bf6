using System;

// A rank list answer
[Serializable]
public class RankInfo
{
	public RankInfo ()
	{
	}

	/// <summary>The player's place, 1 for the best score.</summary>
	public int rank {get;set;}
}
