using UnityEngine;

/// <summary>
/// Once any character using this component becomes brave, later loads of this component start
/// brave.
/// </summary>
[ExecuteInEditMode]
public class OnceBraveAlwaysBrave : MonoBehaviour
{
    public MoodController moodController;
    /// <summary>
    /// Static, so the flag survives scene reloads for the rest of the session.
    /// </summary>
    public static bool hasBeenBrave;
    public bool reset;

    // Start is called before the first frame update
    void Start()
    {
        if (hasBeenBrave)
        {
            moodController.SetMood(Mood.BRAVE);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (moodController.mood == Mood.BRAVE)
        {
            hasBeenBrave = true;
        }

        // Inspector button that clears the flag.
        if (reset)
        {
            reset = false;
            hasBeenBrave = false;
        }
    }
}
