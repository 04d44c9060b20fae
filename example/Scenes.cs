using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The build scenes, made in code as the engine would load them from scene files; sprites are
/// blank placeholders.
/// </summary>
public static class Scenes
{
    public static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static MoodSpec Spec(Mood mood, float moveForce, float jumpForce)
    {
        var spec = ScriptableObject.CreateInstance<MoodSpec>();
        spec.mood = mood;
        spec.moveForce = moveForce;
        spec.torque = moveForce / 2.0f;
        spec.jumpForce = jumpForce;
        spec.faceSprite = new Sprite { name = mood + " face" };
        spec.color = new Color(1.0f, 0.8f, 0.2f);
        return spec;
    }

    /// <summary>
    /// The sound manager with one source per sound, and mood-change sounds for two moods.
    /// </summary>
    public static SoundManager Sounds()
    {
        var sound = new GameObject("Sound").AddComponent<SoundManager>();
        sound.hit = sound.gameObject.AddComponent<AudioSource>();
        sound.win = sound.gameObject.AddComponent<AudioSource>();
        sound.jump = sound.gameObject.AddComponent<AudioSource>();
        sound.broken = sound.gameObject.AddComponent<AudioSource>();
        sound.roll = sound.gameObject.AddComponent<AudioSource>();
        sound.flip = sound.gameObject.AddComponent<AudioSource>();
        sound.ui = sound.gameObject.AddComponent<AudioSource>();
        foreach (var mood in new[] { Mood.HAPPY, Mood.ANGRY })
        {
            sound.moodChanges.Add(new SoundManager.MoodChangeSpec { mood = mood, sound = sound.gameObject.AddComponent<AudioSource>() });
        }
        return sound;
    }

    /// <summary>
    /// Build index 0: scene handling, sounds and music, kept across loads.
    /// </summary>
    public static void Bootstrap()
    {
        var root = new GameObject("Bootstrap");
        root.AddComponent<Bootstrap>();
        root.AddComponent<DontDestroyOnLoad>();
        Sounds().transform.SetParent(root.transform);
        var music = Child("Music", root).AddComponent<MusicManager>();
        music.volumeDamping = 0.05f;
        foreach (var mood in new[] { Mood.CALM, Mood.HAPPY })
        {
            music.specs.Add(new MusicSpec { source = music.gameObject.AddComponent<AudioSource>(), moods = new List<Mood> { mood } });
        }
    }

    /// <summary>
    /// A hero as the scripts expect it: controller and mood on the root, the centre-of-mass body,
    /// ground detector, jump indicator and face below it.
    /// </summary>
    public static HeroController Hero(params MoodSpec[] moods)
    {
        var root = new GameObject("Hero");
        root.AddComponent<Hero>();
        var moodController = root.AddComponent<MoodController>();
        moodController.mood = moods[0].mood;
        moodController.moods.AddRange(moods);
        root.AddComponent<Animator>();
        var hero = root.AddComponent<HeroController>();
        hero.moodController = moodController;
        hero.centerOfMass = Child("CenterOfMass", root).AddComponent<Rigidbody2D>();
        hero.centerOfMass.gameObject.AddComponent<Collider2D>();
        var body = hero.centerOfMass.gameObject.AddComponent<SpriteRenderer>();
        hero.body = hero.centerOfMass.transform;
        var ground = Child("GroundDetector", root);
        ground.AddComponent<SpriteRenderer>();
        hero.groundDetector = ground.AddComponent<GroundDetector>();
        hero.groundDetector.rigidbody = hero.centerOfMass;
        hero.jumpIndicator = Child("JumpIndicator", root).transform;
        hero.jumpChargeSpeed = 1.0f;
        hero.jumpCooldown = 0.5f;
        hero.jumpForceMap = new AnimationCurve(new Keyframe(0.0f, 0.2f), new Keyframe(1.0f, 1.0f));
        var face = Child("Face", root);
        face.AddComponent<SpriteRenderer>();
        face.AddComponent<FaceMoodController>().colorSprites.Add(body);
        return hero;
    }

    /// <summary>
    /// Build index 1: the one level, in which a trigger makes the hero happy, the goal it needs to
    /// fill the star.
    /// </summary>
    public static void Level()
    {
        Child("Camera", new GameObject("Rig")).AddComponent<Shake>();
        Hero(Spec(Mood.CALM, 50.0f, 30.0f), Spec(Mood.HAPPY, 80.0f, 40.0f));
        var ground = new GameObject("Ground");
        ground.layer = (int)Layers.Ground;
        ground.AddComponent<Collider2D>();
        var trigger = new GameObject("MoodTrigger").AddComponent<MoodTrigger>();
        trigger.mood = Mood.HAPPY;
        new GameObject("Goal").AddComponent<MoodGoal>().allowedMoods.Add(Mood.HAPPY);
        var flag = new GameObject("Flag").AddComponent<FlagDetector>();
        flag.winEffect = Child("WinEffect", flag.gameObject);
        flag.winEffect.SetActive(false);
        var star = Child("Star", flag.gameObject).AddComponent<Star>();
        star.outline = Child("Outline", star.gameObject);
        star.filling = Child("Filling", star.gameObject);
        flag.stars.Add(star);
        var counter = new GameObject("LevelCounter").AddComponent<LevelCounter>();
        counter.text = counter.gameObject.AddComponent<TextMeshPro>();
        // Only the bootstrap scene comes before the level, and no score scene after it.
        counter.tutorialCount = 1;
        counter.scoreCount = 0;
    }
}
