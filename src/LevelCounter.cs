/*
 * Displays "Level N of M" by skipping the first tutorialCount scenes and leaving out scoreCount
 * scenes from the total. Example: with the defaults 9 and 1 and 20 scenes, build index 9 shows
 * Level 1 of 10.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCounter : MonoBehaviour
{
    public TextMeshPro text;
    public int tutorialCount = 9;
    public int scoreCount = 1;
    void Update()
    {
        text.text = string.Format("Level {0} of {1}", SceneManager.GetActiveScene().buildIndex + 1 - tutorialCount, SceneManager.sceneCountInBuildSettings - tutorialCount - scoreCount);
    }
}
