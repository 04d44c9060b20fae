/*
 * Turns player input, or mood-driven automatic rolling, into force and torque on a physics body,
 * and handles charged jumps. Update reads input into moveInput and jump. FixedUpdate copies the
 * current MoodSpec's physics values onto this component, picks ground or air limits from the
 * GroundDetector, applies capped force and torque, and fires a charged jump when the button is
 * released. Both methods dereference moodController.moodSpec, so a spec must exist for the current
 * mood.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HeroController : MonoBehaviour
{
    public float moveForce = 10.0f;
    public float torque = 10.0f;
    public float groundForceControl = 0.2f;
    public float groundTorqueControl = 1.0f;
    public float airForceControl = 1.0f;
    public float airTorqueControl = 0.2f;
    public float maxAngularVelocity = 360.0f;
    public float maxHorizontalVelocity = 8.0f;
    public float jumpVerticalLerpFactor = 0.5f;
    public bool isControlled = true;

    public Rigidbody2D centerOfMass;
    public Transform body;
    public GroundDetector groundDetector;
    public Animator animator;
    public MoodController moodController;
    public Transform jumpIndicator;
    public Vector2 moveInput;
    public bool jump;
    public float jumpCharge;
    public float jumpChargeSpeed;
    public float lastJumpTime;
    public float jumpCooldown;
    public float jumpForce;
    public AnimationCurve jumpForceMap;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Uncontrolled characters steer by the mood's autoRollCurve, evaluated at their current
        // horizontal speed.
        float moveInputX = isControlled ? Input.GetAxis("Horizontal") : moodController.moodSpec.autoRollCurve.Evaluate(centerOfMass.velocity.x);
        if (moodController.mood == Mood.AFRAID)
        {
            // Afraid characters keep rolling in the direction they already move, whatever the
            // input. Mathf.Sign returns 1 for zero, so an afraid character at rest pushes right.
            moveInputX = Mathf.Sign(centerOfMass.velocity.x);
        }
        // Angry characters replace near-zero input (magnitude below 0.1) with their current
        // direction; real input still steers.
        if (moodController.mood == Mood.ANGRY && Mathf.Abs(moveInputX) < 0.1f)
        {
            moveInputX = Mathf.Sign(centerOfMass.velocity.x);
        }

        float moveInputY = isControlled ? Input.GetAxis("Vertical") : 0.0f;
        moveInput = new Vector2(moveInputX, moveInputY);
        jump = isControlled ? Input.GetButton("Jump") : false;

        // Without a Bootstrap instance, the controlled hero polls the navigation buttons itself so
        // they still work.
        if (isControlled && !Bootstrap.instance)
        {
            Bootstrap.CheckInputs();
        }
    }

    private void FixedUpdate()
    {
        // get mood spec
        var moodSpec = moodController.moodSpec;
        var grounded = groundDetector.hasGroundContact;

        // Mood values overwrite these inspector fields on every physics step, so editing the
        // fields directly has no lasting effect.
        centerOfMass.transform.localPosition = Vector3.up * moodSpec.comOffset;
        centerOfMass.mass = moodSpec.mass;
        torque = moodSpec.torque;
        moveForce = moodSpec.moveForce;
        jumpForce = moodSpec.jumpForce;
        groundForceControl = moodSpec.groundForceControl;
        airForceControl = moodSpec.airForceControl;
        groundTorqueControl = moodSpec.groundTorqueControl;
        airTorqueControl = moodSpec.airTorqueControl;
        maxAngularVelocity = grounded ? moodSpec.maxGroundAngularVelocity : moodSpec.maxAirAngularVelocity;
        maxHorizontalVelocity = grounded ? moodSpec.maxGroundHorizontalVelocity : moodSpec.maxAirHorizontalVelocity;

        float forceControl = grounded ? groundForceControl : airForceControl;
        float torqueControl = grounded ? groundTorqueControl : airTorqueControl;

        float forceX = moveInput.x * moveForce * forceControl;
        // Force is applied when it pushes against the current motion or while speed is under the
        // cap, so the cap limits acceleration but never braking. Example: with a cap of 8 and a
        // rightward velocity of 9, a positive forceX is skipped and a negative one is applied.
        if ((Mathf.Sign(forceX) != Mathf.Sign(centerOfMass.velocity.x)) || (Mathf.Abs(centerOfMass.velocity.x) < maxHorizontalVelocity))
        {
            centerOfMass.AddForce(Vector2.right * forceX, ForceMode2D.Force);
        }

        // Negated because positive 2D torque turns counter-clockwise, and rightward input should
        // roll the body clockwise.
        float appliedTorque = -moveInput.x * this.torque * torqueControl;
        // Uses the same capping rule as the force above, applied to angular velocity in degrees
        // per second.
        if ((Mathf.Sign(appliedTorque) != Mathf.Sign(centerOfMass.angularVelocity)) || (Mathf.Abs(centerOfMass.angularVelocity) < maxAngularVelocity))
        {
            centerOfMass.AddTorque(appliedTorque, ForceMode2D.Force);
        }

        // The jump direction blends the body's up vector with world up. At a factor of 0.5, a body
        // tilted 90 degrees jumps at about 45 degrees.
        var jumpUp = Vector3.Lerp(centerOfMass.transform.rotation * Vector3.up, Vector3.up, jumpVerticalLerpFactor).normalized;
        jumpIndicator.transform.rotation = Quaternion.LookRotation(Vector3.forward, jumpUp);
        // A jump fires on the first step after the button is released with charge left, once the
        // cooldown has passed and while grounded. This check must come before the block below,
        // which zeroes the charge whenever the button is up.
        if (!jump && jumpCharge > 0.0f && Time.time > lastJumpTime + jumpCooldown && grounded)
        {
            lastJumpTime = Time.time;
            // jumpForceMap scales the jump force by the charge, which lies in 0..1.
            float force = jumpForce * jumpForceMap.Evaluate(jumpCharge);
            centerOfMass.AddForce(jumpUp * force, ForceMode2D.Impulse);
            jumpCharge = 0.0f;
            animator.SetTrigger("OnJump");
            SoundManager.PlayJump();
        }

        if (jump && grounded && jumpForce > 0.0f)
        {
            animator.SetBool("PreparingJump", true);
            // Charge rises by jumpChargeSpeed per second and is clamped to 1. A mood with zero
            // jumpForce never charges.
            jumpCharge = Mathf.Clamp01(jumpCharge + jumpChargeSpeed * Time.deltaTime);
            jumpIndicator.gameObject.SetActive(true);
        }
        else
        {
            animator.SetBool("PreparingJump", false);
            jumpIndicator.gameObject.SetActive(false);
            jumpCharge = 0.0f;
        }
        // Small downward speeds of 0.1 or less do not count as falling.
        animator.SetBool("Falling", !grounded && centerOfMass.velocity.y < -0.1f);
    }
}
