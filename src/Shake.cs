using UnityEngine;

/// <summary>
/// Camera shake; the static Trigger silently does nothing until an instance has started.
/// </summary>
public class Shake : MonoBehaviour
{
    public static Shake instance;
    Vector3 restPosition;
    float amplitude;
    float endTime;
    bool shaking;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        restPosition = transform.localPosition;
    }

    public static void Trigger(float duration, float amplitude)
    {
        if (!instance)
        {
            return;
        }

        instance.amplitude = amplitude;
        instance.endTime = Time.time + duration;
        instance.shaking = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!shaking)
        {
            return;
        }

        if (Time.time < endTime)
        {
            transform.localPosition = restPosition + Random.insideUnitSphere * amplitude;
        }
        else
        {
            // Back at rest once the duration has passed.
            transform.localPosition = restPosition;
            shaking = false;
        }
    }
}
