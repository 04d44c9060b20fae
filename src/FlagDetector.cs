/*
 * Tracks the scene's mood goals and finishes the level when a controlled hero touches this
 * trigger. Every frame it recounts the active MoodGoal objects, counts how many are met, and
 * assigns them in discovery order to the Star display slots; Bootstrap.RecordScore reads the two
 * counts from here. On the first touch by a controlled hero it shows the win effect, plays a sound
 * and loads the next level after nextSceneDelay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class FlagDetector : MonoBehaviour
{
    public float nextSceneDelay = 1.0f;
    public GameObject winEffect;
    public List<Star> stars;
    public int goalsAvailable;
    public int goalsMet;
    public MoodGoal[] goals;
    public bool won;

    // Update is called once per frame
    private void Update()
    {
        // Slots are cleared first, so stars beyond the current number of active goals show
        // nothing.
        for (var i = 0; i < stars.Count; i++)
        {
            stars[i].moodGoal = null;
        }

        goals = FindObjectsOfType<MoodGoal>();
        goalsAvailable = 0;
        goalsMet = 0;
        foreach (var goal in goals)
        {
            if (goal != null && goal.isActiveAndEnabled)
            {
                ++goalsAvailable;
                if (goal.goalMet)
                {
                    ++goalsMet;
                }
                // goalsAvailable minus one is this goal's slot. Goals beyond the number of stars
                // are still counted but not displayed.
                if ((goalsAvailable - 1) < stars.Count)
                {
                    stars[goalsAvailable - 1].moodGoal = goal;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        var hero = collider.gameObject.GetComponentInParent<HeroController>();
        if (hero == null || !hero.isControlled)
        {
            return;
        }

        // if already won, ignore
        if (won)
        {
            return;
        }

        // Setting won before the delayed load means any further trigger entries during the delay
        // do nothing.
        won = true;
        winEffect.SetActive(true);
        SoundManager.PlayWin();
        Invoke("LoadNextScene", nextSceneDelay);
    }

    private void LoadNextScene()
    {
        Bootstrap.LoadNextScene();
    }
}
