using System;

// The country of an IP address (from the location service)
[Serializable]
public class CountryInfo
{
	public CountryInfo ()
	{
	}

	public string address {get;set;}
}
