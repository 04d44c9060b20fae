/*
 * Gives static access to a scene's sound effects. Start registers the instance, and each static
 * Play method plays its assigned AudioSource, doing nothing while no live instance is registered.
 * Mood-change sounds are looked up by mood.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [System.Serializable]
    public class MoodChangeSpec
    {
        public AudioSource sound;
        public Mood mood;
    }

    /// <summary>
    /// Set in Start, so any Play call made before then returns without playing anything.
    /// </summary>
    public static SoundManager instance;

    public AudioSource hit;

    public AudioSource win;

    public AudioSource jump;

    public AudioSource broken;

    public AudioSource roll;

    public AudioSource flip;

    public AudioSource ui;

    public List<MoodChangeSpec> moodChanges;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public static void PlayHit()
    {
        // Unity's bool test on objects also treats a destroyed instance as absent.
        if (!instance)
        {
            return;
        }

        instance.hit.Play();
    }

    public static void PlayWin()
    {
        if (!instance)
        {
            return;
        }

        instance.win.Play();
    }

    public static void PlayJump()
    {
        if (!instance)
        {
            return;
        }

        instance.jump.Play();
    }

    public static void PlayBroken()
    {
        if (!instance)
        {
            return;
        }

        instance.broken.Play();
    }

    public static void PlayRoll()
    {
        if (!instance)
        {
            return;
        }

        instance.roll.Play();
    }

    public static void PlayFlip()
    {
        if (!instance)
        {
            return;
        }

        instance.flip.Play();
    }

    public static void PlayUI()
    {
        if (!instance)
        {
            return;
        }

        instance.ui.Play();
    }

    public static void PlayMoodChange(Mood mood)
    {
        if (!instance)
        {
            return;
        }

        // The first matching entry wins, and a mood without an entry plays nothing.
        var spec = instance.moodChanges.Find(cs => cs.mood == mood);
        if (spec == null)
        {
            return;
        }

        spec.sound.Play();
    }
}
