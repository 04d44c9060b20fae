/*
 * Drives a hero from World.Hero with axis and button states and checks the physics that results:
 * rolling force and torque, the mood's speed limit, steering by the auto-roll curve, jump charging
 * and release, and how long ground contact lasts. Each test sets input through Engine and then
 * runs frames. Ground contact fades within a few frames unless it is sent again, so the grounded
 * tests call Ground inside Run's per-frame action rather than once.
 */
using UnityEngine;
using Xunit;

public class HeroTests : World
{
    [Fact]
    public void HorizontalInputRollsByGroundOrAirControlAndAppliesSpecMass()
    {
        var hero = Hero(Mood.CALM);
        Engine.SetAxis("Horizontal", 1.0f);
        // The first frame's physics step runs before Update has read the stick.
        Run(2);
        // In the air: force 50 * 1.0 and torque 25 * 0.2 on mass 5, for one step of 0.02 s.
        Assert.Equal(0.2f, hero.centerOfMass.velocity.x, 4);
        // Worked through: 50 * 1.0 / 5 * 0.02 gives the 0.2 above, and the torque of 5 gives 5 *
        // 0.02 / 5 = 0.02, negative because a push to the right turns the body the negative way.
        Assert.Equal(-0.02f, hero.centerOfMass.angularVelocity, 4);
        Run(1, () => Ground(hero));
        // On the ground: force 50 * 0.2 and torque 25 * 1.0.
        Assert.Equal(0.24f, hero.centerOfMass.velocity.x, 4);
        Assert.Equal(-0.12f, hero.centerOfMass.angularVelocity, 4);
        Assert.Equal(5.0f, hero.centerOfMass.mass);
        Assert.Equal(0.12f, hero.centerOfMass.transform.localPosition.y, 4);
    }

    /// <summary>
    /// Rows give mood, stick, starting x velocity and the expected sign of its change after two
    /// frames. Afraid with the stick right, and angry with a stick of only 0.05, both end below -1;
    /// angry with 0.5 ends above it. Calm at 9 gains nothing from a push right but still slows from
    /// a push left, so the limit stops only pushes beyond it.
    /// </summary>
    [Theory]
    [InlineData(Mood.AFRAID, 1.0f, -1.0f, -1)]
    [InlineData(Mood.ANGRY, 0.05f, -1.0f, -1)]
    [InlineData(Mood.ANGRY, 0.5f, -1.0f, 1)]
    [InlineData(Mood.CALM, 1.0f, 9.0f, 0)]
    [InlineData(Mood.CALM, -1.0f, 9.0f, -1)]
    public void MoodAndSpeedLimitShapeThePush(Mood mood, float input, float speed, int change)
    {
        var hero = Hero(mood);
        hero.centerOfMass.velocity = new Vector2(speed, 0.0f);
        Engine.SetAxis("Horizontal", input);
        Run(2);
        Assert.Equal(change, System.Math.Sign(hero.centerOfMass.velocity.x - speed));
    }

    [Fact]
    public void UncontrolledHeroSteersByAutoRollCurveAndIgnoresInput()
    {
        var hero = Hero(Mood.CALM);
        hero.isControlled = false;
        // A curve with a single key at -1 gives -1 everywhere, so the hero rolls left although the
        // stick points right.
        hero.moodController.moods[0].autoRollCurve = new AnimationCurve(new Keyframe(0.0f, -1.0f));
        Engine.SetAxis("Horizontal", 1.0f);
        Run(2);
        Assert.True(hero.centerOfMass.velocity.x < 0.0f);
    }

    [Fact]
    public void HeldJumpChargesAndReleaseFiresAfterCooldown()
    {
        // The sounds scene provides SoundManager.instance, which the jump sound checked further
        // down needs.
        Scenes.Sounds();
        var hero = Hero(Mood.CALM);
        var animator = hero.GetComponent<Animator>();
        Run(30, () => Ground(hero));
        Engine.SetButton("Jump", true);
        Run(26, () => Ground(hero));
        // One more frame before the release lifts this to the 0.52 used below, 0.02 per frame of
        // 0.02 s.
        Assert.Equal(0.5f, hero.jumpCharge, 4);
        Assert.True(hero.jumpIndicator.gameObject.activeSelf);
        Assert.True(animator.GetBool("PreparingJump"));

        // A body turned a quarter to the left jumps halfway between its up and world up.
        hero.centerOfMass.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
        Engine.SetButton("Jump", false);
        Run(2, () => Ground(hero));
        // Charge 0.52 maps to 0.616 of jumpForce 30, an impulse of 3.696 on mass 5.
        Assert.Equal(-2.613f, hero.centerOfMass.velocity.x, 3);
        Assert.Equal(2.613f, hero.centerOfMass.velocity.y, 3);
        Assert.Equal(-0.7071f, (hero.jumpIndicator.rotation * Vector3.up).x, 3);
        Assert.Equal(0.0f, hero.jumpCharge);
        Assert.False(hero.jumpIndicator.gameObject.activeSelf);
        Assert.True(animator.GetBool("OnJump"));
        Assert.True(SoundManager.instance.jump.isPlaying);
        // A second charge released within the cooldown fires nothing.
        Engine.SetButton("Jump", true);
        Run(5, () => Ground(hero));
        Engine.SetButton("Jump", false);
        Run(2, () => Ground(hero));
        // The velocity still equals the first jump's, so the second release added no impulse.
        Assert.Equal(2.613f, hero.centerOfMass.velocity.y, 3);
    }

    /// <summary>
    /// Row one keeps jumpForce but stops the ground reports while charging; row two keeps the
    /// ground but has zero jumpForce. Both must drop the charge and hide the indicator.
    /// </summary>
    [Theory]
    [InlineData(30.0f, false)]
    [InlineData(0.0f, true)]
    public void ChargeIsDiscardedOffTheGroundOrWithoutJumpForce(float jumpForce, bool grounded)
    {
        var hero = Hero(Mood.CALM);
        hero.moodController.moods[0].jumpForce = jumpForce;
        Run(30, () => Ground(hero));
        Engine.SetButton("Jump", true);
        Run(10, () => Ground(hero));
        // Falling with no ground report makes the first row's hero airborne, which the Falling
        // flag shows; the second row keeps reporting ground, so Falling stays false.
        hero.centerOfMass.velocity = new Vector2(0.0f, -1.0f);
        Run(10, () =>
        {
            if (grounded)
            {
                Ground(hero);
            }
        });
        Assert.Equal(0.0f, hero.jumpCharge);
        Assert.False(hero.jumpIndicator.gameObject.activeSelf);
        Assert.Equal(!grounded, hero.GetComponent<Animator>().GetBool("Falling"));
    }

    /// <summary>
    /// Ground layer moving at 1: shown at alpha 0.8, then lost after six silent frames. Ground
    /// layer at rest: the sleeping body keeps it. Any other layer: alpha 0.2 and no contact.
    /// </summary>
    [Theory]
    [InlineData((int)Layers.Ground, 1.0f, 0.8f, false)]
    [InlineData((int)Layers.Ground, 0.0f, 0.8f, true)]
    [InlineData((int)Layers.Default, 1.0f, 0.2f, false)]
    public void GroundContactTimesOutUnlessTheBodySleeps(int layer, float speed, float alpha, bool kept)
    {
        var hero = Hero(Mood.CALM);
        hero.centerOfMass.velocity = new Vector2(speed, 0.0f);
        var ground = Collider(layer).gameObject;
        Run(2, () => Touch(hero.groundDetector.gameObject, "OnTriggerStay2D", ground));
        Assert.Equal(alpha, hero.groundDetector.GetComponent<SpriteRenderer>().color.a);
        Run(6);
        Assert.Equal(kept, hero.groundDetector.hasGroundContact);
    }
}
