/*
 * Drives the game without a real engine: registers both scene builders, loads build index 0 and
 * steps frames, then holds the stick right, fires the mood trigger and the flag through
 * SendMessage and prints speed, mood, goals and completion records. Frame builds a pending scene
 * only at its end, so the lookups after the second frame expect the level to exist by then; Run
 * needs the hero and ground fields set first.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: loads the bootstrap scene, runs frames, holds the stick to the right
/// and delivers the contacts that the engine's physics would report.
/// </summary>
public static class Program
{
    static HeroController hero;
    static Collider2D ground;

    public static void Main()
    {
        Engine.scenes.Add(Scenes.Bootstrap);
        Engine.scenes.Add(Scenes.Level);
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
        hero = Object.FindObjectOfType<HeroController>();
        // Array.Find gives null when no collider is on the Ground layer, and Run would then send a
        // null contact.
        ground = Array.Find(Object.FindObjectsOfType<Collider2D>(), c => c.gameObject.layer == (int)Layers.Ground);
        Run(1);
        Console.WriteLine("Loaded build index {0}: {1}", SceneManager.GetActiveScene().buildIndex, Object.FindObjectOfType<LevelCounter>().text.text);

        Engine.SetAxis("Horizontal", 1.0f);
        for (var i = 0; i < 2; i++)
        {
            // At 0.02 s a frame, 28 frames have passed at the first print (t=0.56 s) and 53 at the
            // second (t=1.06 s).
            Run(25);
            Console.WriteLine("t={0:0.00}s speed {1:0.00} mood {2}", Time.time, hero.centerOfMass.velocity.x, hero.moodController.mood);
        }

        var heroCollider = hero.centerOfMass.GetComponent<Collider2D>();
        Object.FindObjectOfType<MoodTrigger>().gameObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Run(25);
        var flag = Object.FindObjectOfType<FlagDetector>();
        Console.WriteLine("t={0:0.00}s speed {1:0.00} mood {2}; goals met {3} of {4}, star filled: {5}", Time.time, hero.centerOfMass.velocity.x, hero.moodController.mood, flag.goalsMet, flag.goalsAvailable, flag.stars[0].filling.activeSelf);

        flag.gameObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Console.WriteLine("Flag reached: won {0}, win effect shown {1}, win sound playing {2}", flag.won, flag.winEffect.activeSelf, SoundManager.instance.win.isPlaying);
        // Steps one frame at a time until flag tests false, which happens once its object is
        // removed, as a scene load does to every object not under a kept root.
        while (flag)
        {
            Run(1);
        }
        foreach (var spec in Bootstrap.instance.completionSpecs)
        {
            Console.WriteLine("Next level loaded (build index {0}); completion of level {1}: {2} of {3} goals met", SceneManager.GetActiveScene().buildIndex, spec.sceneIndex, spec.goalsMet, spec.goalsAvailable);
        }
    }

    static void Run(int frames)
    {
        for (var i = 0; i < frames; i++)
        {
            // Once the hero is destroyed, the ground contact is no longer sent.
            if (hero)
            {
                hero.groundDetector.gameObject.SendMessage("OnTriggerStay2D", ground);
            }
            Engine.Frame();
        }
    }
}
