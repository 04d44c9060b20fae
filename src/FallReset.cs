/*
 * Reloads the current scene a set delay after this object drops below a height threshold.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FallReset : MonoBehaviour
{
    public float yThreshold = -3.0f;
    public float delay = 1.0f;
    public bool triggered;

    private void Update()
    {
        if (transform.position.y < yThreshold && !triggered)
        {
            // Without this flag, every later frame of the fall would schedule another Invoke.
            triggered = true;
            Invoke("ResetScene", delay);
        }
    }

    public void ResetScene()
    {
        Bootstrap.ReloadScene();
    }
}
