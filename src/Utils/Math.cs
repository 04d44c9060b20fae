/*
 * Snaps a float to the nearest, next-up or next-down multiple of size; for example, RoundTo(7, 5)
 * gives 5 and CeilTo(7, 5) gives 10.
 */
using UnityEngine;

namespace Utils
{
    public static class Math
    {
        public static float RoundTo(float value, float size)
        {
            return Mathf.Round(value / size) * size;
        }

        public static float CeilTo(float value, float size)
        {
            return Mathf.Ceil(value / size) * size;
        }

        public static float FloorTo(float value, float size)
        {
            return Mathf.Floor(value / size) * size;
        }
    }
}
