/*
 * Sets the mood of any character whose collider enters this trigger, filtered by layer and by
 * previous mood.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoodTrigger : MonoBehaviour
{
    public Mood mood;
    public List<Mood> validPreviousMoods = new List<Mood>();
    public LayerMask layerMask;

    void OnTriggerEnter2D(Collider2D collider)
    {
        MoodController moodController = collider.gameObject.GetComponentInParent<MoodController>();
        if (!moodController)
        {
            return;
        }

        // check layer
        if (layerMask > 0 && (layerMask & (1 << collider.gameObject.layer)) == 0)
        {
            return;
        }

        // check previous mood
        if (validPreviousMoods.Count > 0 && !validPreviousMoods.Contains(moodController.mood))
        {
            return;
        }

        moodController.SetMood(mood);
    }
}
