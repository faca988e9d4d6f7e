/*
 * Runs show on the freshly started scene and checks what launch sets up: the MainMenu with its
 * Play button, a built track with its gate above zero, skin 0 unlocked, first-launch and join
 * time, and music playing.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchTests : GameScene
{
    [Fact]
    public void Launch_ShowsTheMenuOverABuiltTrackWithMusic()
    {
        string shown = Run("show");

        Assert.Contains("screen MainMenu:", shown);
        Assert.Contains("[Play]", shown);
        Assert.True(Singleton<ChunkManager>.Instance.GatePosY > 0f);
        Assert.True(Profile.IsUnlockedSkin(0));
        Assert.True(Profile.FirstLaunched);
        Assert.True(DateTime.Now - Profile.JoinTime < TimeSpan.FromMinutes(1));
        AudioSource music = Singleton<SoundManager>.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal(MusicType.Music.ToString(), music.clip.name);
    }
}
