/*
 * Plays a sound each time the body passes upside down while spinning fast: a roll sound when
 * grounded, a flip sound in the air. It then stays disarmed until the body has turned far enough
 * away to fire again.
 */
using UnityEngine;

public class RollDetector : MonoBehaviour
{
    public Rigidbody2D rigidbody2D;
    public GroundDetector groundDetector;
    public float minAngularVelocity = 120.0f;
    public float reloadThreshold = 10.0f;
    public float triggerThreshold = 5.0f;
    public float offsetFromDown;
    public float angularVelocity;
    public bool armed = true;

    private void FixedUpdate()
    {
        // Distance in degrees from upside down. Example: a rotation of -190 gives |180 - 190| =
        // 10, and a rotation of 540 gives 540 % 360 = 180, an offset of 0.
        offsetFromDown = Mathf.Abs(180.0f - Mathf.Abs(rigidbody2D.rotation) % 360.0f);
        angularVelocity = Mathf.Abs(rigidbody2D.angularVelocity);
        if (armed && offsetFromDown < triggerThreshold && angularVelocity > minAngularVelocity)
        {
            // upside down
            if (groundDetector.hasGroundContact)
            {
                SoundManager.PlayRoll();
            }
            else
            {
                SoundManager.PlayFlip();
            }
            armed = false;
        }

        // Re-arms once the offset exceeds reloadThreshold, which by default is 10 against a
        // trigger threshold of 5, so jitter near the trigger angle cannot fire twice.
        if (!armed && offsetFromDown > reloadThreshold)
        {
            armed = true;
        }
    }
}
