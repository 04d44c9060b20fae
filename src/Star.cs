using UnityEngine;

/// <summary>
/// Shows a goal's outline, filled in while the goal is met.
/// </summary>
[ExecuteInEditMode]
public class Star : MonoBehaviour
{
    public GameObject outline;
    public GameObject filling;
    public MoodGoal moodGoal;

    // Start is called before the first frame update
    void Start()
    {
        if (!moodGoal)
        {
            // Falls back to a goal on the same object or a parent; FlagDetector overwrites this
            // link every frame.
            moodGoal = GetComponentInParent<MoodGoal>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Stars without an active goal are hidden completely.
        if (moodGoal == null || !moodGoal.isActiveAndEnabled)
        {
            outline.SetActive(false);
            filling.SetActive(false);
            return;
        }

        outline.SetActive(true);
        filling.SetActive(moodGoal.goalMet);
    }
}
