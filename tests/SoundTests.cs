/*
 * Checks the sound and music managers. Static play calls do nothing until the SoundManager has run
 * a frame, music volumes ease toward the tracks of the hero's mood, and the roll detector plays a
 * roll or a flip sound once per turn through upside down and must re-arm before the next one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests : World
{
    [Fact]
    public void SoundsAreSilentWithoutInstanceAndPlayOnceStarted()
    {
        var sounds = Scenes.Sounds();
        SoundManager.PlayWin();
        // Before any frame runs there is no instance, so PlayWin plays nothing.
        Assert.False(sounds.win.isPlaying);
        Run(1);
        SoundManager.PlayHit();
        SoundManager.PlayWin();
        SoundManager.PlayJump();
        SoundManager.PlayBroken();
        SoundManager.PlayRoll();
        SoundManager.PlayFlip();
        SoundManager.PlayUI();
        SoundManager.PlayMoodChange(Mood.SAD);
        SoundManager.PlayMoodChange(Mood.ANGRY);
        foreach (var source in Object.FindObjectsOfType<AudioSource>())
        {
            // Every source is playing except moodChanges[0], which neither SAD nor ANGRY selects.
            Assert.NotEqual(source == sounds.moodChanges[0].sound, source.isPlaying);
        }
    }

    [Fact]
    public void MusicFadesTowardTheHerosMoodTracks()
    {
        Engine.scenes.AddRange(new System.Action[] { Scenes.Bootstrap, Scenes.Level });
        SceneManager.LoadScene(0);
        Run(1);
        var specs = Object.FindObjectOfType<MusicManager>().specs;
        Run(51);
        // With damping 0.05, after one second 5% of the way is left.
        Assert.Equal(0.95f, specs[0].source.volume, 2);
        Assert.Equal(0.0f, specs[1].source.volume);
        Object.FindObjectOfType<Hero>().GetComponent<MoodController>().SetMood(Mood.HAPPY);
        Run(50);
        // After HAPPY, track 0 loses 95% of its 0.95 in the next second, leaving 0.05 * 0.95,
        // while track 1 climbs to 0.95.
        Assert.Equal(0.05f * 0.95f, specs[0].source.volume, 2);
        Assert.Equal(0.95f, specs[1].source.volume, 2);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RollOrFlipSoundsOncePerTurnUpsideDown(bool grounded)
    {
        var sounds = Scenes.Sounds();
        var hero = Hero(Mood.CALM);
        var detector = hero.centerOfMass.gameObject.AddComponent<RollDetector>();
        detector.rigidbody2D = hero.centerOfMass;
        detector.groundDetector = hero.groundDetector;
        hero.groundDetector.hasGroundContact = grounded;
        hero.centerOfMass.angularVelocity = 200.0f;
        hero.centerOfMass.rotation = -182.0f;
        // At -182 degrees the body is past the half turn, so one sound plays: roll with ground
        // contact, flip without.
        Run(1);
        Assert.Equal(grounded, sounds.roll.isPlaying);
        Assert.Equal(!grounded, sounds.flip.isPlaying);
        sounds.roll.isPlaying = sounds.flip.isPlaying = false;
        // The re-arm point lies between 172 and 169: at 172 the detector stays unarmed, so even
        // 540, a half turn again, plays nothing, and only 169 arms it.
        hero.centerOfMass.rotation = 172.0f;
        Run(1);
        Assert.False(detector.armed);
        hero.centerOfMass.rotation = 540.0f;
        Run(1);
        Assert.False(sounds.roll.isPlaying || sounds.flip.isPlaying);
        hero.centerOfMass.rotation = 169.0f;
        Run(1);
        Assert.True(detector.armed);
    }
}
