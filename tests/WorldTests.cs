/*
 * Builds small scenes by hand and checks the mood-driven pieces of a level: layer, colour and face
 * changes, goal stars and the win flag, break and toggle triggers, fall resets, lifetimes and
 * auto-rotation. Each component is wired field by field after AddComponent, Run lets it start and
 * react, and Touch delivers the physics messages, such as trigger entries, directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : World
{
    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    [Fact]
    public void LayerColoursAndFaceFollowTheMood()
    {
        var hero = Hero(Mood.CALM, Mood.ANGRY);
        var target = new GameObject("Platform");
        var layer = target.AddComponent<MoodLayer>();
        layer.mood = Mood.ANGRY;
        layer.matchLayer = Layers.Ground;
        layer.targets.Add(target);
        var tint = target.AddComponent<MoodColor>();
        tint.mood = Mood.ANGRY;
        tint.matchColor = Color.green;
        tint.sprite = target.AddComponent<SpriteRenderer>();
        var paint = target.AddComponent<MoodMaterialColor>();
        paint.mood = Mood.ANGRY;
        paint.matchColor = Color.green;
        paint.materials.Add(new Material());
        // The hero starts CALM, so the ANGRY-only pieces hold back: the target stays on Default
        // and the tint's green channel stays 0.
        Run(2);
        Assert.Equal((int)Layers.Default, target.layer);
        Assert.Equal(0.0f, tint.sprite.color.g);

        hero.moodController.SetMood(Mood.ANGRY);
        Run(1);
        Assert.Equal((int)Layers.Ground, target.layer);
        Assert.Equal(Color.green, tint.sprite.color);
        Assert.Equal(Color.green, paint.materials[0].color);
        // The face sprite and the body colour both come from the current spec, here ANGRY's.
        var face = hero.moodController.moodSpec;
        Assert.Same(face.faceSprite, Object.FindObjectOfType<FaceMoodController>().faceSprite.sprite);
        Assert.Equal(face.color, hero.centerOfMass.GetComponent<SpriteRenderer>().color);
        // A mood with no spec leaves the face as it is, as in edit mode where no physics step runs.
        hero.enabled = false;
        // Set directly, bypassing SetMood, SAD has no spec among the hero's two, so the face keeps
        // ANGRY's sprite.
        hero.moodController.mood = Mood.SAD;
        Run(1);
        Assert.Same(face.faceSprite, Object.FindObjectOfType<FaceMoodController>().faceSprite.sprite);
    }

    [Fact]
    public void GoalFillsStarAndHeroReachingFlagWinsOnce()
    {
        Engine.scenes.AddRange(new System.Action[] { Scenes.Bootstrap, Scenes.Level });
        SceneManager.LoadScene(0);
        Run(3);
        var flag = Object.FindObjectOfType<FlagDetector>();
        var star = flag.stars[0];
        var hero = Object.FindObjectOfType<HeroController>();
        // The outline shows and the filling stays hidden until HAPPY meets the level's goal.
        Assert.True(star.outline.activeSelf);
        Assert.False(star.filling.activeSelf);
        hero.moodController.SetMood(Mood.HAPPY);
        Run(1);
        Assert.True(star.filling.activeSelf);

        // The win takes effect within the message itself: effect shown and win sound playing with
        // no frame run.
        Touch(flag.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        Assert.True(flag.winEffect.activeSelf);
        Assert.True(SoundManager.instance.win.isPlaying);
        Run(25);
        // Clearing the flag and touching again 25 frames later plays no second win sound, so the
        // flag wins once.
        SoundManager.instance.win.isPlaying = false;
        Touch(flag.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        Assert.False(SoundManager.instance.win.isPlaying);
        Run(26);
        // 51 frames after the win the flag object is gone, and 60 more frames add no second
        // completion record.
        Assert.False(flag);
        Run(60);
        Assert.Single(Bootstrap.instance.completionSpecs);
    }

    [Fact]
    public void FlagCountsGoalsBeyondStarsAndLetsUncontrolledCharactersPass()
    {
        var hero = Hero(Mood.CALM);
        hero.isControlled = false;
        var flag = new GameObject("Flag").AddComponent<FlagDetector>();
        flag.winEffect = Inactive("Win");
        var star = new GameObject("Star").AddComponent<Star>();
        star.outline = new GameObject("Outline");
        star.filling = new GameObject("Filling");
        flag.stars.Add(star);
        for (var i = 0; i < 3; i++)
        {
            // The first goal allows CALM and the other two SAD, so the CALM hero meets 1 of 3,
            // enough to fill the single star.
            new GameObject("Goal").AddComponent<MoodGoal>().allowedMoods.Add(i == 0 ? Mood.CALM : Mood.SAD);
        }
        Run(2);
        Assert.Equal(3, flag.goalsAvailable);
        Assert.Equal(1, flag.goalsMet);
        Assert.True(star.filling.activeSelf);
        Touch(flag.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        // An uncontrolled hero reaching the flag does not win.
        Assert.False(flag.won);
        foreach (var goal in Object.FindObjectsOfType<MoodGoal>())
        {
            goal.enabled = false;
        }
        Run(1);
        // With every goal disabled, the star's outline is hidden a frame later.
        Assert.False(star.outline.activeSelf);
    }

    [Fact]
    public void BreakTriggerBreaksEachObjectOnceForListedMoods()
    {
        var sounds = Scenes.Sounds();
        var hero = Hero(Mood.CALM, Mood.ANGRY);
        var trigger = new GameObject("Break").AddComponent<BreakTrigger>();
        trigger.moods.Add(Mood.ANGRY);
        trigger.objectsToBreak.Add(new GameObject("Crate"));
        trigger.breakEffect = new GameObject("Debris");
        // This trigger lists no moods and breaks for a CALM hero as well.
        var any = new GameObject("Break").AddComponent<BreakTrigger>();
        any.objectsToBreak.Add(new GameObject("Vase"));
        Run(1);
        Touch(any.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        Assert.False(any.objectsToBreak[0].activeSelf);
        Touch(trigger.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        // CALM is not listed on the first trigger, so the crate stays.
        Assert.True(trigger.objectsToBreak[0].activeSelf);
        hero.moodController.SetMood(Mood.ANGRY);
        Touch(trigger.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        Touch(trigger.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        Assert.False(trigger.objectsToBreak[0].activeSelf);
        Assert.True(sounds.broken.isPlaying);
        // Two entries while ANGRY break the crate once: one Debris copy joins the original, two
        // objects by that name, counted by name because copies keep it.
        Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Debris").Length);
        // OnDrawGizmos is sent by hand and leaves Gizmos.color green.
        trigger.gameObject.SendMessage("OnDrawGizmos", null);
        Assert.Equal(Color.green, Gizmos.color);
    }

    [Fact]
    public void ToggleFlipsObjectsAndHidesButtonDuringCooldown()
    {
        var hero = Hero(Mood.CALM);
        var toggle = new GameObject("Button").AddComponent<ToggleTrigger>();
        toggle.buttonBody = new GameObject("Body");
        toggle.objectsToToggle.Add(new GameObject("Door"));
        toggle.objectsToToggle.Add(Inactive("Bridge"));
        Run(60);
        Touch(toggle.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        // Each object flips: the active door turns off and the inactive bridge turns on.
        Assert.False(toggle.objectsToToggle[0].activeSelf);
        Assert.True(toggle.objectsToToggle[1].activeSelf);
        Run(25);
        // By 25 frames after the touch the button body is hidden, showing the cooldown.
        Assert.False(toggle.buttonBody.activeSelf);
        // Within the cooldown nothing flips; a collider without a character restarts it.
        Touch(toggle.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        Run(30);
        Assert.True(toggle.buttonBody.activeSelf);
        Touch(toggle.gameObject, "OnTriggerEnter2D", Collider(0).gameObject);
        Run(30);
        Touch(toggle.gameObject, "OnTriggerEnter2D", hero.centerOfMass.gameObject);
        // The door is still off, so this hero entry, 30 frames after the plain collider's restart,
        // flipped nothing.
        Assert.False(toggle.objectsToToggle[0].activeSelf);
    }

    [Fact]
    public void FallResetReloadsTheLevelAfterItsDelay()
    {
        var loads = 0;
        Engine.scenes.AddRange(new System.Action[]
        {
            () => { },
            () =>
            {
                loads++;
                new GameObject("Faller").AddComponent<FallReset>().transform.position = new Vector3(0.0f, -5.0f, 0.0f);
            },
        });
        SceneManager.LoadScene(1);
        // After 51 frames only the first load has run; the 52nd frame reloads the scene, so the
        // reset waits just over 51 frames.
        Run(51);
        Assert.Equal(1, loads);
        Run(1);
        Assert.Equal(2, loads);
    }

    [Fact]
    public void LifetimeAndAutoRotate()
    {
        Engine.scenes.AddRange(new System.Action[] { () => { }, () => { } });
        new GameObject("Kept").AddComponent<DontDestroyOnLoad>();
        new GameObject("Spark").AddComponent<DestroyAfter>().delay = 0.1f;
        var spinners = new AutoRotate[30];
        for (var i = 0; i < spinners.Length; i++)
        {
            spinners[i] = new GameObject("Spinner").AddComponent<AutoRotate>();
            spinners[i].randomMapping = new AnimationCurve(new Keyframe(0.0f, 1.0f));
        }
        var spinner = spinners[0];
        spinner.allowReverse = false;
        var pivot = new GameObject("Pivot");
        pivot.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
        spinners[1].transform.SetParent(pivot.transform);
        spinners[1].allowReverse = false;
        spinners[1].localSpace = false;
        Run(6);
        // Thirty spinners, the pivot and the kept object make 32; the spark, with 0.1 s to live,
        // is gone after six frames.
        Assert.Equal(32, Object.FindObjectsOfType<Transform>().Length);
        // World axes: the step is applied before the parent's rotation, not after it.
        var world = Quaternion.Euler(new Vector3(0.24f, 0.6f, 0.0f)) * pivot.transform.rotation;
        Assert.Equal(world.x, spinners[1].transform.rotation.x, 4);
        // Reverse stays allowed for 28 spinners, so at least 1 and at most 28 of them may spin the
        // other way on y.
        Assert.InRange(System.Array.FindAll(spinners, s => s.rotation.y < 0.0f).Length, 1, 28);
        // Worked through: six frames of 0.02 s are 0.12 s, so rates (2, 5, 0) turn the spinner by
        // (0.24, 0.6, 0) degrees.
        Assert.Equal(new Vector3(2.0f, 5.0f, 0.0f), spinner.rotation);
        Assert.Equal(Quaternion.Euler(new Vector3(0.24f, 0.6f, 0.0f)).y, spinner.transform.rotation.y, 4);
        SceneManager.LoadScene(1);
        Run(1);
        // Loading scene 1 removes all but the object marked by DontDestroyOnLoad.
        Assert.Equal("Kept", Assert.Single(Object.FindObjectsOfType<Transform>()).gameObject.name);
    }
}
