/// <summary>
/// Sound effects.
/// </summary>
public class SoundPlayer
{
	public static SoundPlayer getInstance()
	{
		throw new System.NotImplementedException();
	}

	public void playmoney_1()
	{
		throw new System.NotImplementedException();
	}

	public void playrockfall()
	{
		throw new System.NotImplementedException();
	}
}
