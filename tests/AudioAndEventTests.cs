/*
 * Two separate checks. AudioManager is built by hand with two clips and two looped channels and
 * tested for fading, muting and one-shot clips. EvHandler's static table of events by name is
 * tested for replacement, dispatch, erasure and reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioAndEventTests : HostTest
{
    [Fact]
    public void AudioChannelsFadeMuteAndPlayOnlyKnownClips()
    {
        new GameObject("Camera").AddComponent<Camera>();
        var am = new GameObject("AudioManager").AddComponent<AudioManager>();
        am.clips = new[] { new AudioClip { name = "BGM_Game", length = 60 }, new AudioClip { name = "golpe", length = 0.5f } };
        am.loopSource1 = new GameObject("Channel1").AddComponent<AudioSource>();
        am.loopSource2 = new GameObject("Channel2").AddComponent<AudioSource>();

        // The fade is about halfway to its 0.5 target after 0.5 s, which puts the volume between
        // 0.2 and 0.3. It is fully at 0.5 after 1.1 s in all.
        am.PlayLoopedClip("BGM_Game", 1, 0.5f, true);
        Assert.True(am.loopSource1.isPlaying && am.loopSource1.loop);
        Assert.Equal(0, am.loopSource1.volume);
        Host.Run(0.5f);
        Assert.InRange(am.loopSource1.volume, 0.2f, 0.3f);
        Host.Run(0.6f);
        Assert.Equal(0.5f, am.loopSource1.volume);

        // Channel 2 is muted before anything plays on it. The looped clip, the channeled clip and
        // the TempAudio one-shot source all stay at volume 0.
        am.MuteChannel(2);
        am.PlayLoopedClip("golpe", 2);
        Assert.Equal("golpe", am.loopSource2.clip.name);
        Assert.Equal(0, am.loopSource2.volume);
        am.PlayChanneledClip("golpe");
        Assert.Equal(0, am.loopSource2.volume);
        am.PlayOneShotClip("golpe");
        Assert.Equal(0, Host.Find("TempAudio").GetComponent<AudioSource>().volume);
        // The one-shot clip lasts 0.5 s, so its TempAudio object is gone after 0.6 s.
        Host.Run(0.6f);
        Assert.Null(Host.Find("TempAudio"));
        am.UnMuteChannel(2);
        Assert.Equal(1, am.loopSource2.volume);

        // An unknown clip name creates no object, which is checked by counting the active objects
        // before and after.
        int objects = Host.Active.Count();
        am.PlayOneShotClip("nope");
        Assert.Equal(objects, Host.Active.Count());
    }

    [Fact]
    public void EventsReplaceDispatchEraseAndReset()
    {
        // got starts as a non-null string, so the null checks below show that a dispatch really
        // ran.
        object got = "none";
        EvHandler.CreateEvent("Hit", o => got = "old");
        // Creating an event under a name that already exists replaces its handler, so only this
        // lambda runs.
        EvHandler.CreateEvent("Hit", o => got = o);
        EvHandler.DispatchEvent("Hit", 5);
        Assert.Equal(5, got);
        // Dispatch without an argument hands the handler null.
        EvHandler.DispatchEvent("Hit");
        Assert.Null(got);

        EvHandler.EraseEvent("Hit");
        Assert.False(EvHandler.ContainsEvent("Hit"));
        // An erased event is no longer called, so got keeps the null from before.
        EvHandler.DispatchEvent("Hit", 7);
        Assert.Null(got);

        EvHandler.CreateEvent("Other", o => { });
        // ResetEvents clears every event, not just the ones named earlier.
        EvHandler.ResetEvents();
        Assert.False(EvHandler.ContainsEvent("Other"));
    }
}
