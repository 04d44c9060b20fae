/*
 * Returns a copy of the color with its alpha replaced; the caller's struct stays unchanged.
 */
using UnityEngine;

public static class ColorExtensions
{
    public static Color WithAlpha(this Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
