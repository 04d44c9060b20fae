using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MoodTests : World
{
    static readonly Mood[] All = (Mood[])Enum.GetValues(typeof(Mood));

    /// <summary>
    /// A bare character for moods to spread from; Touch passes its rigidbody along with the
    /// collision.
    /// </summary>
    static MoodController Character(Mood mood)
    {
        var character = new GameObject("Character").AddComponent<MoodController>();
        character.mood = mood;
        character.gameObject.AddComponent<Rigidbody2D>();
        return character;
    }

    [Fact]
    public void SetMoodSwitchesSpecWithEffectAndSoundAndRefusesMoodWithoutSpec()
    {
        var sounds = Scenes.Sounds();
        var hero = Hero(Mood.CALM, Mood.HAPPY).moodController;
        hero.moodChangeEffect = new GameObject("Effect");
        hero.moodChangeEffect.SetActive(false);
        Run(1);
        hero.SetMood(Mood.HAPPY);
        Assert.Equal(Mood.HAPPY, hero.moodSpec.mood);
        Assert.True(hero.moodChangeEffect.activeSelf);
        Assert.True(sounds.moodChanges.Find(s => s.mood == Mood.HAPPY).sound.isPlaying);
        // Only CALM and HAPPY have specs, so SAD is refused and the mood stays HAPPY.
        hero.SetMood(Mood.SAD);
        Assert.Equal(Mood.HAPPY, hero.mood);
    }

    [Fact]
    public void CollisionSpreadsMoodAfterContagionDelay()
    {
        var hero = Hero(All).moodController;
        var other = Character(Mood.ANGRY);
        Run(1);
        Touch(hero.gameObject, "OnCollisionEnter2D", other.gameObject);
        Run(25);
        Assert.Equal(Mood.CALM, hero.mood);
        // The change lands on the 26th frame after contact; 25 frames leave it CALM.
        Run(1);
        Assert.Equal(Mood.ANGRY, hero.mood);
    }

    /// <summary>
    /// Each row sets one reaction on the hero, and on the other unless the hero is sad, then 30
    /// frames outlast the contagion delay. Knocked out and in-love heroes keep their mood.
    /// </summary>
    [Theory]
    [InlineData(Mood.CALM, Mood.ANGRY, "angerReaction", "FLIGHT", Mood.AFRAID)]
    [InlineData(Mood.CALM, Mood.AFRAID, "panicReaction", "PANIC", Mood.AFRAID)]
    [InlineData(Mood.CALM, Mood.AFRAID, "panicReaction", "ANGER", Mood.ANGRY)]
    [InlineData(Mood.HAPPY, Mood.CALM, "calmReaction", "BECOME_ANGRY", Mood.ANGRY)]
    [InlineData(Mood.CALM, Mood.HAPPY, "happyReaction", "HAPPY", Mood.HAPPY)]
    [InlineData(Mood.CALM, Mood.HAPPY, "happyReaction", "ANGRY", Mood.ANGRY)]
    [InlineData(Mood.CALM, Mood.HAPPY, "happyReaction", "LOVE", Mood.IN_LOVE)]
    [InlineData(Mood.CALM, Mood.IN_LOVE, "happyReaction", "LOVE", Mood.IN_LOVE)]
    [InlineData(Mood.CALM, Mood.BRAVE, "braveReaction", "BECOME_KOCKEDOUT", Mood.KNOCKED_OUT)]
    [InlineData(Mood.CALM, Mood.BRAVE, "braveReaction", "BECOME_INLOVE", Mood.IN_LOVE)]
    [InlineData(Mood.SAD, Mood.HAPPY, "happyReaction", "LOVE", Mood.HAPPY)]
    [InlineData(Mood.SAD, Mood.CALM, "sadnessReaction", "BECOME_CALM", Mood.CALM)]
    [InlineData(Mood.SAD, Mood.IN_LOVE, "sadnessReaction", "BECOME_HAPPY", Mood.HAPPY)]
    [InlineData(Mood.SAD, Mood.CALM, "sadnessReaction", "BECOME_ANGRY", Mood.ANGRY)]
    [InlineData(Mood.SAD, Mood.BRAVE, "braveReaction", "NONE", Mood.SAD)]
    [InlineData(Mood.KNOCKED_OUT, Mood.ANGRY, "angerReaction", "FIGHT", Mood.KNOCKED_OUT)]
    [InlineData(Mood.IN_LOVE, Mood.ANGRY, "angerReaction", "FIGHT", Mood.IN_LOVE)]
    public void ReactionTableDecidesTheSpreadMood(Mood mood, Mood otherMood, string reaction, string value, Mood expected)
    {
        var hero = Hero(All).moodController;
        hero.mood = mood;
        var other = Character(otherMood);
        // The field is found by name; a renamed field gives null here and the row fails.
        var field = typeof(MoodController).GetField(reaction);
        field.SetValue(hero, Enum.Parse(field.FieldType, value));
        // The love row with a sad hero has a partner without the LOVE reaction.
        if (mood != Mood.SAD)
        {
            field.SetValue(other, Enum.Parse(field.FieldType, value));
        }
        hero.ReceiveMood(other);
        Run(30);
        Assert.Equal(expected, hero.mood);
    }

    [Fact]
    public void LatestContagionWins()
    {
        var hero = Hero(All).moodController;
        hero.ReceiveMood(Character(Mood.ANGRY));
        Run(10);
        // The first contagion is still pending after 10 frames; the new one replaces it, so ANGRY
        // never shows.
        hero.ReceiveMood(Character(Mood.HAPPY));
        var seen = new List<Mood>();
        Run(40, () => seen.Add(hero.mood));
        Assert.DoesNotContain(Mood.ANGRY, seen);
        Assert.Equal(Mood.HAPPY, hero.mood);
    }

    [Theory]
    [InlineData(Mood.KNOCKED_OUT)]
    [InlineData(Mood.IN_LOVE)]
    public void PendingContagionSparesCharacterThatBecameImmune(Mood immune)
    {
        var hero = Hero(All).moodController;
        hero.ReceiveMood(Character(Mood.ANGRY));
        Run(10);
        // The ANGRY contagion is still pending and would land within the next 30 frames.
        hero.SetMood(immune);
        Run(30);
        Assert.Equal(immune, hero.mood);
    }

    [Fact]
    public void MoodTriggerAndMoodColliderSetTheirMood()
    {
        var hero = Hero(All);
        var body = hero.centerOfMass.gameObject;
        var trigger = new GameObject("Trigger").AddComponent<MoodTrigger>();
        trigger.mood = Mood.SAD;
        var collider = new GameObject("Bumper").AddComponent<MoodCollider>();
        collider.layerMask = 1 << (int)Layers.Ground;
        Run(1);
        Touch(trigger.gameObject, "OnTriggerEnter2D", body);
        Assert.Equal(Mood.SAD, hero.moodController.mood);
        Touch(collider.gameObject, "OnCollisionEnter2D", Collider((int)Layers.Ground).gameObject, 4.0f);
        Assert.Equal(Mood.ANGRY, hero.moodController.mood);
    }

    /// <summary>
    /// Each row fails one filter, so the mood set beforehand must survive: a layer outside the
    /// mask, a previous mood other than CALM, or too low a speed.
    /// </summary>
    [Theory]
    [InlineData("trigger", (int)Layers.Default, 0.0f, Mood.CALM)]
    [InlineData("trigger", (int)Layers.Ground, 0.0f, Mood.SAD)]
    [InlineData("collider", (int)Layers.Default, 9.0f, Mood.CALM)]
    [InlineData("collider", (int)Layers.Ground, 2.0f, Mood.CALM)]
    [InlineData("collider", (int)Layers.Ground, 9.0f, Mood.SAD)]
    [InlineData("hit", (int)Layers.Default, 9.0f, Mood.CALM)]
    [InlineData("hit", (int)Layers.Ground, 1.0f, Mood.CALM)]
    public void MoodSourcesFilterByLayerPreviousMoodAndSpeed(string source, int layer, float speed, Mood mood)
    {
        var hero = Hero(All);
        hero.moodController.mood = mood;
        var other = Collider(layer).gameObject;
        var target = hero.centerOfMass.gameObject;
        if (source == "trigger")
        {
            var trigger = new GameObject("Trigger").AddComponent<MoodTrigger>();
            trigger.mood = Mood.ANGRY;
            trigger.layerMask = 1 << (int)Layers.Ground;
            trigger.validPreviousMoods.Add(Mood.CALM);
            // The trigger filters on the layer of the body that enters it.
            target.layer = layer;
            Touch(trigger.gameObject, "OnTriggerEnter2D", target);
        }
        else if (source == "collider")
        {
            var collider = target.AddComponent<MoodCollider>();
            collider.moodController = hero.moodController;
            collider.layerMask = 1 << (int)Layers.Ground;
            collider.validPreviousMoods.Add(Mood.CALM);
            Touch(target, "OnCollisionEnter2D", other, speed);
        }
        else
        {
            target.AddComponent<HitDetector>().moodController = hero.moodController;
            Touch(target, "OnCollisionEnter2D", other, speed);
        }
        Assert.Equal(mood, hero.moodController.mood);
    }

    [Fact]
    public void FastImpactPlaysHitShakesCameraSpawnsEffectAndKnocksOut()
    {
        var sounds = Scenes.Sounds();
        var camera = new GameObject("Camera").AddComponent<Shake>();
        var hero = Hero(All);
        var detector = hero.centerOfMass.gameObject.AddComponent<HitDetector>();
        detector.moodController = hero.moodController;
        detector.playSound = true;
        detector.shake = true;
        detector.hitEffect = new GameObject("Hit effect");
        Run(1);
        detector.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D
        {
            gameObject = Collider((int)Layers.Ground).gameObject,
            relativeVelocity = new Vector2(0.0f, -3.0f),
            contacts = new[] { new ContactPoint2D { point = new Vector2(1.0f, 0.0f) }, new ContactPoint2D { point = new Vector2(3.0f, 2.0f) } },
        });
        Assert.True(sounds.hit.isPlaying);
        Assert.Equal(Mood.KNOCKED_OUT, hero.moodController.mood);
        var effects = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Hit effect");
        // effects[0] is the template itself; the spawned copy sits midway between the two contact
        // points, at (2, 1).
        Assert.Equal(new Vector3(2.0f, 1.0f, 0.0f), effects[1].position);
        Run(1);
        Assert.NotEqual(Vector3.zero, camera.transform.localPosition);
        Run(10);
        // Within ten frames the shake has died out and the camera is back at rest.
        Assert.Equal(Vector3.zero, camera.transform.localPosition);
    }

    [Fact]
    public void OnceBraveLaterLoadsStartBraveUntilReset()
    {
        var first = Hero(All).moodController;
        first.gameObject.AddComponent<OnceBraveAlwaysBrave>().moodController = first;
        Run(1);
        first.SetMood(Mood.BRAVE);
        Run(1);
        // hasBeenBrave is static, so a hero added later starts BRAVE.
        var second = Hero(All).moodController;
        var brave = second.gameObject.AddComponent<OnceBraveAlwaysBrave>();
        brave.moodController = second;
        Run(1);
        Assert.Equal(Mood.BRAVE, second.mood);
        first.SetMood(Mood.CALM);
        second.SetMood(Mood.CALM);
        brave.reset = true;
        Run(1);
        // The World constructor also clears this flag, so no test inherits it.
        Assert.False(OnceBraveAlwaysBrave.hasBeenBrave);
    }
}
