/*
 * Works as a 2D trigger button: a collider under a MoodController flips the active state of each
 * listed object and hides the button body, which Update shows again once the cooldown has passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleTrigger : MonoBehaviour
{
    public List<GameObject> objectsToToggle;
    public GameObject buttonBody;
    public float cooldownSec = 1f;
    public float lastPressTimestamp;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (onCooldown())
        {
            return;
        }

        // This is set before the MoodController check, so any entering collider, even one ignored
        // below, restarts the cooldown.
        lastPressTimestamp = Time.time;

        var moodController = collider.gameObject.GetComponentInParent<MoodController>();
        if (!moodController)
        {
            return;
        }

        buttonBody.SetActive(false);
        foreach (var obj in objectsToToggle)
        {
            obj.SetActive(!obj.activeSelf);
        }
    }

    private bool onCooldown()
    {
        return Time.time - lastPressTimestamp < cooldownSec;
    }

    private void Update()
    {
        if (!onCooldown())
        {
            buttonBody.SetActive(true);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        foreach (var obj in objectsToToggle)
        {
            Gizmos.DrawLine(transform.position, obj.transform.position);
        }
    }
}
