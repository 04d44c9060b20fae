using UnityEngine;

/// <summary>
/// Tints a sprite depending on whether the tracked controller is in the given mood.
/// </summary>
public class MoodColor : MonoBehaviour
{
    public MoodController moodController;
    public Color matchColor;
    public Color noMatchColor;
    public Mood mood;
    public SpriteRenderer sprite;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to the first MoodController in the scene.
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

        // Set every frame, so colours assigned elsewhere are overwritten.
        Color color = moodController.mood == mood ? matchColor : noMatchColor;
        sprite.color = color;
    }
}
