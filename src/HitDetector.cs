/*
 * Reacts to hard impacts with objects on the chosen layers: an optional sound, an optional camera
 * shake, an effect spawned at the mean contact point, and knocking out an attached MoodController.
 */
using UnityEngine;

public class HitDetector : MonoBehaviour
{
    public float minVelocity = 2.0f;
    public float shakeDuration = 0.2f;
    public float shakeAmplitude = 1.0f;
    public GameObject hitEffect;
    public bool playSound;
    public bool shake;
    public bool knockOut = true;
    public LayerMask layerMask = (1 << (int)Layers.Ground);
    public MoodController moodController;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // check for layer
        if ((layerMask & (1 << collision.gameObject.layer)) == 0)
        {
            return;
        }

        // check for velocity
        if (collision.relativeVelocity.magnitude < minVelocity)
        {
            return;
        }

        if (playSound)
        {
            SoundManager.PlayHit();
        }

        if (shake)
        {
            Shake.Trigger(shakeDuration, shakeAmplitude);
        }

        if (hitEffect)
        {
            // Averages the contact points. Example: contacts at (0,0) and (2,0) spawn the effect
            // at (1,0).
            Vector2 center = Vector2.zero;
            int count = 0;
            foreach (var contact in collision.contacts)
            {
                center += contact.point;
                ++count;
            }
            center /= count;
            GameObject.Instantiate(hitEffect, new Vector3(center.x, center.y, 0.0f), Quaternion.identity);
        }

        // Clearing knockOut keeps the effects without changing the mood. SetMood does nothing if
        // the character is already knocked out.
        if (moodController && knockOut)
        {
            moodController.SetMood(Mood.KNOCKED_OUT);
        }
    }
}
