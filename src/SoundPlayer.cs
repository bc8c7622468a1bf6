using UnityEngine;

/// <summary>
/// Sound effects, played on the scene's one object when sound is on.
/// </summary>
public class SoundPlayer
{
	static SoundPlayer instance;
	AudioSource source;

	public static SoundPlayer getInstance()
	{
		if (instance == null)
		{
			instance = new SoundPlayer();
		}
		return instance;
	}

	public void playmoney_1()
	{
		play("money_1");
	}

	public void playrockfall()
	{
		play("rockfall");
	}

	void play(string name)
	{
		if (!LocalDataPrefs.isSound)
		{
			return;
		}
		if (source == null)
		{
			source = GameMain.instance.gameObject.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load<AudioClip>("Sounds/" + name);
		source.Play();
	}
}
