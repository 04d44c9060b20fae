/*
 * Reports whether this trigger overlaps anything on the ground layers. A short grace period keeps
 * brief gaps in contact from flickering the flag, and the sprite's alpha shows the current state.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GroundDetector : MonoBehaviour
{
    public bool hasGroundContact;
    public float contactTimeTolerance = 0.1f;
    float lastGroundContactTime;
    /// <summary>
    /// The Ground layer is selected by default.
    /// </summary>
    public LayerMask groundLayerMask = (1 << (int)Layers.Ground);
    SpriteRenderer renderer;
    public Rigidbody2D rigidbody;

    // Start is called before the first frame update
    private void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // check for layer
        if ((groundLayerMask & (1 << other.gameObject.layer)) == 0)
        {
            return;
        }

        hasGroundContact = true;
        // The time stamp is refreshed on every stay callback while the overlap lasts.
        lastGroundContactTime = Time.time;
    }

    private void FixedUpdate()
    {
        // A sleeping body keeps its last flag, so a resting character does not lose ground contact
        // once the tolerance runs out.
        if (rigidbody.IsSleeping())
        {
            return;
        }
        // Example: with a tolerance of 0.1 and contact last stamped at 2.00 s, the flag clears
        // once Time.time passes 2.10 s.
        if (Time.time > lastGroundContactTime + contactTimeTolerance)
        {
            hasGroundContact = false;
        }
    }

    private void LateUpdate()
    {
        Color color = renderer.color;
        color.a = hasGroundContact ? 0.8f : 0.2f;
        renderer.color = color;
    }
}
