/*
 * Checks that the audio manager gives each sound its own source with the file's clip, volume,
 * pitch and loop, holds the theme back until its delay has passed, and that StopAll silences every
 * playing sound.
 */
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
    [Fact]
    public void EachSoundGetsItsSourceTheThemeStartsLateAndStopAllStopsThemAll()
    {
        AudioManager audio = Audio("Shoot");
        AudioFile shoot = audio.sounds[0];
        shoot.clipVolume = 0.3f;
        shoot.clipPitch = 2;
        shoot.isLooping = true;
        Set(audio, "themePlayDelay", 0.5f);
        Engine.Step();
        Assert.Equal((shoot.clip, 0.3f, 2f, true), (shoot.source.clip, shoot.source.volume, shoot.source.pitch, shoot.source.loop));
        // Audio appends Theme after the given names, so sounds[1] is the theme and must get a
        // separate source.
        Assert.NotSame(shoot.source, audio.sounds[1].source);
        Assert.False(audio.IsPlaying("Theme"));
        Engine.Run(0.5f);
        Assert.True(audio.IsPlaying("Theme"));
        audio.Play("Shoot");
        Assert.True(audio.IsPlaying("Shoot"));
        audio.StopAll();
        Assert.False(audio.IsPlaying("Theme") || audio.IsPlaying("Shoot"));
    }
}
