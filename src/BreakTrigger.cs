/*
 * Deactivates a set of objects when anything under a MoodController enters this trigger,
 * optionally only for listed moods, and plays an effect and a sound for each object it actually
 * breaks. In the editor, gizmos draw lines from the trigger to each target.
 */
using System.Collections.Generic;
using UnityEngine;

public class BreakTrigger : MonoBehaviour
{
    public List<GameObject> objectsToBreak;
    public List<Mood> moods;
    public GameObject breakEffect;
    private void OnTriggerEnter2D(Collider2D collider)
    {
        MoodController moodController = collider.gameObject.GetComponentInParent<MoodController>();
        if (!moodController)
        {
            return;
        }
        // An empty moods list lets any mood break the targets.
        if (moods.Count == 0 || moods.Contains(moodController.mood))
        {
            foreach (GameObject obj in objectsToBreak)
            {
                // Objects that are already inactive are skipped, so entering the trigger again
                // does not replay the effect or the sound.
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                    if (breakEffect)
                    {
                        GameObject.Instantiate(breakEffect, transform.position, Quaternion.identity);
                    }
                    SoundManager.PlayBroken();
                }
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        foreach (GameObject obj in objectsToBreak)
        {
            Gizmos.DrawLine(transform.position, obj.transform.position);
        }
    }
}
