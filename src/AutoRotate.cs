/*
 * Spins the object each frame at rotation degrees per second per axis, optionally picking that
 * rate at random within maxRotation on each enable.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public Vector3 maxRotation = new Vector3(2f, 5f, 0f);
    public bool randomizeRotation = true;
    public bool allowReverse = true;
    public bool localSpace = true;
    public Vector3 rotation;
    public AnimationCurve randomMapping;
    public bool unscaledTime;

    private void OnEnable()
    {
        if (randomizeRotation)
        {
            var v = Random.insideUnitSphere;
            // Each axis takes the curve value of a random point's coordinate magnitude, keeps that
            // coordinate's sign when reverse is allowed, then scales by maxRotation: v.x of -0.5
            // with the curve giving 0.25 yields 2 * 0.25 * -1 = -0.5.
            rotation = Vector3.Scale(maxRotation, new Vector3(
                randomMapping.Evaluate(Mathf.Abs(v.x)) * (allowReverse ? Mathf.Sign(v.x) : 1),
                randomMapping.Evaluate(Mathf.Abs(v.y)) * (allowReverse ? Mathf.Sign(v.y) : 1),
                randomMapping.Evaluate(Mathf.Abs(v.z)) * (allowReverse ? Mathf.Sign(v.z) : 1)
            ));
        }
    }

    private void Update()
    {
        var dt = unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (localSpace)
        {
            transform.localRotation = Quaternion.Euler(rotation * dt) * transform.localRotation;
        }
        else
        {
            transform.rotation = Quaternion.Euler(rotation * dt) * transform.rotation;
        }
    }
}
