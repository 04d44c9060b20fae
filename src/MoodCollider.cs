/*
 * Sets a MoodController to a fixed mood when this object collides hard enough with something on
 * the chosen layers, optionally only from listed previous moods. If no controller is assigned,
 * Start takes the first one found in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoodCollider : MonoBehaviour
{
    public MoodController moodController;
    public Mood mood = Mood.ANGRY;
    public List<Mood> validPreviousMoods = new List<Mood>();
    public float minVelocity = 3.0f;
    public LayerMask layerMask;

    private void Start()
    {
        if (!moodController)
        {
            moodController = FindObjectOfType<MoodController>();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!moodController)
        {
            return;
        }

        // Unlike MoodTrigger, an empty layerMask here blocks every collision.
        if ((layerMask & (1 << collision.gameObject.layer)) == 0)
        {
            return;
        }
        if (collision.relativeVelocity.magnitude < minVelocity)
        {
            return;
        }
        // An empty validPreviousMoods list allows any current mood.
        if (validPreviousMoods.Count > 0 && !validPreviousMoods.Contains(moodController.mood))
        {
            return;
        }

        moodController.SetMood(mood);
    }
}
