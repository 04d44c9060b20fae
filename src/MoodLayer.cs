using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the target objects between physics layers depending on the controller's mood, for example
/// to make platforms solid for one mood only.
/// </summary>
public class MoodLayer : MonoBehaviour
{
    public MoodController moodController;
    public Layers matchLayer;
    public Layers noMatchLayer;
    public Mood mood;
    public List<GameObject> targets;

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
        if (!moodController)
        {
            return;
        }

        Layers layer = moodController.mood == mood ? matchLayer : noMatchLayer;
        foreach (var target in targets)
        {
            // The Layers values must equal Unity layer indices, since they are cast directly.
            target.layer = (int)layer;
        }
    }
}
