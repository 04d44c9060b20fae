using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A goal is met while the tracked controller's mood is one of the allowed moods.
/// </summary>
public class MoodGoal : MonoBehaviour
{
    public MoodController moodController;
    public List<Mood> allowedMoods;
    public bool goalMet;

    // Start is called before the first frame update
    void Start()
    {
        if (!moodController)
        {
            moodController = FindObjectOfType<MoodController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Reset every frame, so a goal is only met while the mood lasts.
        goalMet = false;
        if (!moodController)
        {
            return;
        }

        // An empty list accepts any mood.
        if (allowedMoods.Count == 0 || allowedMoods.Contains(moodController.mood))
        {
            goalMet = true;
        }
    }
}
