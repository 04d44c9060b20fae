using System;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty world and plays the engine's part for it.
/// </summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        OnceBraveAlwaysBrave.hasBeenBrave = false;
    }

    protected static void Run(int frames, Action eachFrame = null)
    {
        for (var i = 0; i < frames; i++)
        {
            eachFrame?.Invoke();
            Engine.Frame();
        }
    }

    protected static void Press(string button)
    {
        Engine.SetButton(button, true);
        Engine.Frame();
        Engine.SetButton(button, false);
    }

    /// <summary>
    /// A hero with a spec for each mood, the first one current.
    /// </summary>
    protected static HeroController Hero(params Mood[] moods)
    {
        return Scenes.Hero(Array.ConvertAll(moods, m => Scenes.Spec(m, 50.0f, 30.0f)));
    }

    protected static Collider2D Collider(int layer)
    {
        var collider = new GameObject("Collider").AddComponent<Collider2D>();
        collider.gameObject.layer = layer;
        return collider;
    }

    protected static void Touch(GameObject target, string message, GameObject other, float speed = 0.0f)
    {
        if (message == "OnCollisionEnter2D")
        {
            target.SendMessage(message, new Collision2D { gameObject = other, rigidbody = other.GetComponent<Rigidbody2D>(), relativeVelocity = new Vector2(speed, 0.0f) });
        }
        else
        {
            target.SendMessage(message, other.GetComponent<Collider2D>());
        }
    }

    Collider2D ground;

    /// <summary>
    /// The ground contact that the engine's physics reports while the hero rests on the ground.
    /// </summary>
    protected void Ground(HeroController hero)
    {
        if (!ground)
        {
            ground = Collider((int)Layers.Ground);
        }
        Touch(hero.groundDetector.gameObject, "OnTriggerStay2D", ground.gameObject);
    }
}
