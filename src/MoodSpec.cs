/*
 * Asset holding one mood's appearance and physics tuning. MoodController looks specs up by mood,
 * and HeroController copies their values onto the body on every physics step.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MoodSpec", menuName = "MoodSpec", order = 1)]
public class MoodSpec : ScriptableObject
{
    public Mood mood;
    public Sprite faceSprite;
    public Color color;
    /// <summary>
    /// Local height of the center-of-mass body above its parent.
    /// </summary>
    public float comOffset = 0.12f;
    public float torque;
    public float moveForce;
    public float jumpForce;
    /// <summary>
    /// Maps horizontal velocity to steering input for characters that are not player-controlled.
    /// </summary>
    public AnimationCurve autoRollCurve;
    public float groundForceControl = 0.2f;
    public float groundTorqueControl = 1.0f;
    public float airForceControl = 1.0f;
    public float airTorqueControl = 0.2f;
    /// <summary>
    /// One and a half turns per second, expressed in degrees to match Rigidbody2D angular velocity.
    /// </summary>
    public float maxGroundAngularVelocity = 360.0f * 1.5f;
    public float maxGroundHorizontalVelocity = 8.0f;
    public float maxAirAngularVelocity = 360.0f * 1.5f;
    public float maxAirHorizontalVelocity = 8.0f;
    public float mass = 5.0f;
}
