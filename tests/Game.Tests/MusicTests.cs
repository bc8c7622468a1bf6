/*
 * Drives MusicPlayer on a fresh GameMain object. It checks which clip each play method loads and
 * whether it loops, pause and volume, the end-of-track callback, and the clip cache that clear
 * empties. It also covers the static music switch, which stops playback and later replays the last
 * track asked for.
 */
using UnityEngine;
using Xunit;

public class MusicTests
{
	static AudioSource NewPlayer()
	{
		World.Fresh();
		GameObject go = new GameObject("GameMain");
		// Adding the player is expected to bring an AudioListener and an AudioSource onto the same
		// object; the tests watch that source.
		go.AddComponent<MusicPlayer>();
		Assert.NotNull(go.GetComponent<AudioListener>());
		return go.GetComponent<AudioSource>();
	}

	[Fact]
	public void MusicPlayerPlaysTheTracksWithTheirLoopFlags()
	{
		AudioSource source = NewPlayer();
		MusicPlayer music = MusicPlayer.getInstance();
		music.playerMainPage();
		Assert.Equal(("Menu", true, 1f), (source.clip.name, source.loop, source.clip.length));
		music.playerGameing();
		Assert.Equal(("BGM1", true), (source.clip.name, source.loop));
		music.playBoss1Rush1();
		Assert.Equal(("Bossrush1", false), (source.clip.name, source.loop));
		music.playBoss1Rush2();
		Assert.Equal(("Bossrush2", true), (source.clip.name, source.loop));
		AudioClip pooled = source.clip;
		// After clear, this clip must stay loaded, unlike Bossrush2's clip kept in pooled.
		music.Play("bossBGM", true, false);
		AudioClip unpooled = source.clip;
		Assert.Equal("bossBGM", unpooled.name);
		Assert.True(source.isPlaying);

		music.Pause();
		Assert.False(source.isPlaying);
		music.Resume();
		Assert.True(source.isPlaying);
		music.setVolume(0.25f);
		Assert.Equal(0.25f, music.getVolume());
		music.setMixerValue("Volume", -80f);
		Assert.Equal(new[] { "Stop background music" }, AnalyticsTests.Logged(music.Stop));
		Assert.False(source.isPlaying);

		// Only pooled clips are unloaded by clear.
		music.clear();
		Assert.False(pooled.loaded);
		Assert.True(unpooled.loaded);
	}

	[Fact]
	public void FinishCallbackRunsOnceWhenTheTrackEnds()
	{
		NewPlayer();
		MusicPlayer music = MusicPlayer.getInstance();
		music.playBoss1Rush1();
		int calls = 0;
		music.setFinishCallBack(() => calls++);
		// Bossrush1 does not loop, and its end falls between 0.9 s and 1.9 s.
		Engine.Advance(0.9f);
		Assert.Equal(0, calls);
		Engine.Advance(1f);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void MusicOffStopsAndCallsBackAtOnceAndOnReplaysTheLastTrack()
	{
		AudioSource source = NewPlayer();
		MusicPlayer music = MusicPlayer.getInstance();
		music.playBoss1Rush1();
		MusicPlayer.setPlayering(false);
		Assert.False(source.isPlaying);
		int calls = 0;
		// With music off, a finish callback runs at once instead of waiting for a track end.
		music.setFinishCallBack(() => calls++);
		Assert.Equal(1, calls);
		music.playerGameing();
		Assert.False(source.isPlaying);
		Assert.Equal("Bossrush1", source.clip.name);

		// Switching back on plays BGM1, the last track asked for, not the loaded Bossrush1. BGM1
		// loops, so 1.5 s later it still plays and the callback does not run again.
		MusicPlayer.setPlayering(true);
		Assert.True(source.isPlaying);
		Assert.Equal(("BGM1", true), (source.clip.name, source.loop));
		Engine.Advance(1.5f);
		Assert.True(source.isPlaying);
		Assert.Equal(1, calls);
	}
}
