/*
 * Loads the game's levels in build order, treating build index 0 as this bootstrap scene and the
 * remaining scenes as a looping list of levels, and records each level's goal counts before moving
 * on. Start stores the static instance and immediately loads the first level. The static
 * navigation methods work whether or not an instance exists. Update polls the NextScene,
 * PreviousScene and Restart buttons every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class CompletionSpecs
{
    public int sceneIndex;
    public int goalsAvailable;
    public int goalsMet;
}

// sets up the Bootstrap scene and provides scene handling functions
public class Bootstrap : MonoBehaviour
{
    /// <summary>
    /// One entry per level number, filled in by RecordScore.
    /// </summary>
    public List<CompletionSpecs> completionSpecs;
    public static Bootstrap instance;

    private void Start()
    {
        instance = this;
        LoadNextScene();
    }

    public static void LoadNextScene()
    {
        SoundManager.PlayUI();
        // Build index 0 is left out, so levels are numbered 0 to sceneCount-1 and a level's build
        // index is always 1 plus its number.
        var sceneCount = SceneManager.sceneCountInBuildSettings - 1;
        // Subtracting 1 turns the build index into a level number, adding 1 advances it, and the
        // modulo wraps the result. Example: with 5 scenes in build settings sceneCount is 4, and
        // from build index 4 (level 3) sceneNum is 4 % 4 = 0, so build index 1 loads next. From
        // the bootstrap scene itself (index 0) sceneNum is 0, which also loads index 1.
        var sceneNum = (SceneManager.GetActiveScene().buildIndex - 1 + 1) % sceneCount;

        // record completion of the current scene
        if (instance)
        {
            // Scoring runs before the load call, while the active scene is still the level being
            // left.
            instance.RecordScore();
        }

        // load the scene
        SceneManager.LoadScene(1 + sceneNum);
    }

    public static void LoadPreviousScene()
    {
        SoundManager.PlayUI();
        var sceneCount = SceneManager.sceneCountInBuildSettings - 1;
        // Adding sceneCount before the modulo keeps the result non-negative. Example: with
        // sceneCount 4, going back from build index 1 (level 0) gives (1-1-1+4) % 4 = 3, which
        // wraps to build index 4.
        var sceneNum = (SceneManager.GetActiveScene().buildIndex - 1 - 1 + sceneCount) % sceneCount;

        SceneManager.LoadScene(1 + sceneNum);
    }

    public static void ReloadScene()
    {
        SoundManager.PlayUI();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void RecordScore()
    {
        // Uses the same level numbering as LoadNextScene, so this is -1 in the bootstrap scene.
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex - 1;

        FlagDetector flag = FindObjectOfType<FlagDetector>();
        if (flag)
        {
            // Lookup is by level number, so revisiting a level overwrites its earlier counts
            // instead of adding a duplicate. A level with no FlagDetector leaves the list
            // unchanged.
            var spec = completionSpecs.Find(s => s.sceneIndex == currentSceneIndex);
            if (spec == null)
            {
                spec = new CompletionSpecs();
                spec.sceneIndex = currentSceneIndex;
                completionSpecs.Add(spec);
            }
            spec.goalsAvailable = flag.goalsAvailable;
            spec.goalsMet = flag.goalsMet;
        }

    }

    public void Update()
    {
        CheckInputs();
    }

    /// <summary>
    /// Static so that HeroController can poll the buttons itself when no Bootstrap instance exists.
    /// </summary>
    public static void CheckInputs()
    {
        if (Input.GetButtonDown("NextScene"))
        {
            LoadNextScene();
        }

        if (Input.GetButtonDown("PreviousScene"))
        {
            LoadPreviousScene();
        }

        if (Input.GetButtonDown("Restart"))
        {
            ReloadScene();
        }

    }
}
