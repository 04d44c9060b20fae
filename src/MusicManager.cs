/*
 * Crossfades music by mood. Each MusicSpec's source fades toward full volume while the hero's mood
 * is in its list, and toward silence otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public MoodController moodController;
    public List<MusicSpec> specs;
    public float volumeDamping;

    private void Start()
    {
        foreach (var spec in specs)
        {
            // All tracks start silent and fade in from there.
            spec.source.volume = 0.0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The hero is looked up every frame. If none is found, the previously found controller is
        // kept.
        var hero = FindObjectOfType<Hero>();
        if (hero)
        {
            moodController = hero.GetComponent<MoodController>();
        }

        if (!moodController)
        {
            return;
        }

        foreach (var spec in specs)
        {
            float target = spec.moods.Contains(moodController.mood) ? 1.0f : 0.0f;
            // Unscaled delta time keeps the fades running even when the time scale is changed or
            // set to zero.
            spec.source.volume = Utils.Damping.Damp(spec.source.volume, target, volumeDamping, Time.unscaledDeltaTime, 1.0f);
        }
    }
}
