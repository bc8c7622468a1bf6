/*
 * Plays background music through one AudioSource that the singleton component adds to itself in
 * Awake. Clips load by name from Resources under "Musics/" and are cached in a list. A static flag
 * turns all music on or off: while it is off, Play only records the requested name, and turning it
 * back on replays that name. A one-shot finish callback is polled in Update. The source's output
 * is routed to a mixer group when one can be found.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;
[RequireComponent(typeof(AudioListener))]
public class MusicPlayer : MonoBehaviour
{
    private static MusicPlayer instance;
    /// <summary>
    /// This flag is static, so the on/off setting lasts across scenes and instances.
    /// </summary>
    private static bool isPlayering = true;
    private string[] musicstrs = new string[]{"Menu","BGM1","bossBGM","Bossrush1","Bossrush2"};
    private string musicPath = "Musics/";
    private List<AudioClip> clipList = new List<AudioClip>();
    private AudioSource audioSource;
	private AudioMixer audioMixer;
    AudioClip ac;
    private PageCallBack finishcallback;
    private string musicstr = string.Empty;
    public void playerMainPage()
    {
        this.Stop();
        this.Play(this.musicstrs[0], true);
    }
    public void playerGameing()
    {
        this.Stop();
        this.Play(this.musicstrs[1], true);
    }    
    public void playBoss1Rush1()
    {
        this.Stop();
        // Unlike the other tracks, this one doesn't loop, so a callback set with setFinishCallBack
        // runs when it ends.
        this.Play(this.musicstrs[3],false);
    }   
    public void playBoss1Rush2()
    {
        this.Stop();
        this.Play(this.musicstrs[4], true);
    }
    public static MusicPlayer getInstance()
    {
        return instance;
    }
    private void Awake()
    {
        // The most recently awakened instance becomes the singleton. The AudioSource exists only
        // after Awake, so the other methods need it to have run.
        instance = this;
        ac = null;
        clipList.Clear();
        this.audioSource = base.gameObject.AddComponent<AudioSource>();
		addAudioMixer();
    }

    void Update()
    {
        // Fires any time the source isn't playing, including after Stop or Pause, and clears the
        // callback so it runs once.
        if (audioSource.isPlaying == false)
        {
            if (finishcallback != null)
            {
                finishcallback();
                finishcallback = null;
            }
        }
    }
    public void setFinishCallBack(PageCallBack callback)
    {
        // With music turned off, nothing will play, so the callback runs at once instead of
        // waiting.
        if (isPlayering == false)
        {
            callback();
        }
        else
        {
            finishcallback = callback;
        }
        
    }
    public void Play(string fileName, bool loop)
    {
		this.Play (fileName,loop,true);
    }

	public void Play(string fileName, bool loop,bool usePool)
	{
        // The name is recorded before the on/off check, so rePlay can start this track once music
        // is turned back on.
        musicstr = fileName;
        if (isPlayering == false)
        {
            return;
        }
		ac = null;
		// Linear search by clip name; if several match, the last one wins. The file is loaded from
		// Resources only when no cached clip matches.
		for (int i=0;i<this.clipList.Count;i++)
		{
			AudioClip current = this.clipList[i];
			if (current.name.Equals(fileName))
			{
				this.ac = current;
			}
		}
		if (this.ac == null)
		{
			this.ac = Resources.Load(this.musicPath + fileName) as AudioClip;
			if (usePool)
			{
				this.clipList.Add(ac);
			}
		}
		this.audioSource.clip = this.ac;
		this.audioSource.loop = loop;
		this.audioSource.Play();
	}

    public void rePlay()
    {
        // Always replays with looping, even for a track first played once.
        if (musicstr != string.Empty)
        {
            MusicPlayer.getInstance().Play(musicstr, true);
        }
    }
    public void Pause()
    {
		this.audioSource.Pause();
    }
    public void Resume()
    {
		this.audioSource.UnPause();
    }
    public void Stop()
    {
		this.audioSource.Stop();
        Debug.Log("Stop background music");
    }
    public void setVolume(float volume)
    {
		this.audioSource.volume =volume;
    }
    public float getVolume()
    {
		return this.audioSource.volume;
    }
    public void clear()
    {
		for (int i=0;i<this.clipList.Count;i++)
		{
			AudioClip current = this.clipList[i];
			current.UnloadAudioData();
		}
		this.clipList.Clear();
    }
	
	public static void setPlayering(bool isplaying)
	{
        MusicPlayer.isPlayering = isplaying;
		if(!isplaying&(MusicPlayer.getInstance()!=null))
		{
			MusicPlayer.getInstance().Stop();
		}
		else
		{
			if(MusicPlayer.getInstance()!=null)
			{
                MusicPlayer.getInstance().rePlay();
			 }
		}
	}
    /// <summary>
    /// 添加声音混响器
    /// </summary>
	private void addAudioMixer()
	{
		// If the mixer or its "Master" group isn't found, the source keeps its default output.
		audioMixer = Resources.Load ("Audio/Bgm_Mixer") as AudioMixer;
		if (audioMixer != null)
		{
			string groupName = "Master";
			AudioMixerGroup[] mixerGroup = audioMixer.FindMatchingGroups(groupName);
			if (mixerGroup.Length > 0)
			{
				audioSource.outputAudioMixerGroup = mixerGroup[0];
			}
		}
	}
    /// <summary>
    /// 设置音频输出
    /// </summary>
    /// <param name="parameter">属性</param>
    /// <param name="value">属性值</param>
	public void setMixerValue(string parameter, float value)
	{
		if (audioMixer != null)
		{
			// parameter must be exposed on the mixer.
			audioMixer.SetFloat(parameter, value);
		}
	}
}
