using UnityEngine;

namespace Utils
{
    public static class Damping
    {
        /// <summary>
        /// Moves current toward target independently of the frame rate: after period seconds the
        /// share damping of the distance is still left, so the result never overshoots.
        /// </summary>
        public static float Damp(float current, float target, float damping, float deltaTime, float period)
        {
            return Mathf.Lerp(current, target, 1.0f - Mathf.Pow(damping, deltaTime / period));
        }
    }
}
