/*
 * Holds a server reply as a status string plus a User.
 */
using System;

// A server answer
[Serializable]
public class httpMessage
{
	public httpMessage ()
	{
	}

	public string status {get;set;}

	public User user {get;set;}
}
