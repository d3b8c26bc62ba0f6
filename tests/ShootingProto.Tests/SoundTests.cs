/*
 * Plays sound through SoundManager on the game thread with the title's bank loaded, then reads its
 * private cues and fade flag through Field. Title runs before and after the test so that the title
 * screen reloads its own bank and music for later tests.
 */
using System.Collections.Generic;
using System.Reflection;
using drarira.sound;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace ShootingProto.Tests
{
    [Collection("game")]
    public class SoundTests
    {
        readonly GameHarness h;
        public SoundTests(GameHarness h) { this.h = h; }

        static T Field<T>(string name) => (T)typeof(SoundManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        [Fact]
        public void PlaysEffectsAndMusicThenFadesIntoTheNextTrack()
        {
            h.Title();
            h.Run(Play);
            h.Title(); // the title's own bank and music again
        }

        static void Play()
        {
            SoundManager.init("Title");
            SoundManager.playSound("title", 0, true, 1f);
            SoundManager.playSE("cursorSelect", true);
            SoundManager.update();
            Assert.True(Field<List<Cue>>("playingSEList")[0].IsPlaying);
            Assert.True(Field<Cue>("soundCue").IsPlaying);

            SoundManager.playSound("stage1", 0, true, 1f);
            for (int i = 0; i < 10; i++) SoundManager.update();
            // Ten updates after the switch, the old track still plays with the fade-out flag set;
            // by update 60, stage1 has taken over and is playing.
            Assert.Equal("title", Field<Cue>("soundCue").Name);
            Assert.True(Field<bool>("fadeOutingFlag"));
            for (int i = 0; i < 50; i++) SoundManager.update();
            Assert.Equal("stage1", Field<Cue>("soundCue").Name);
            Assert.True(Field<Cue>("soundCue").IsPlaying);
            SoundManager.stopAll();
        }
    }
}
