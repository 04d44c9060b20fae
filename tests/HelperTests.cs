/*
 * Checks rounding 1.6 and 1.9 to multiples of 0.5, and that WithAlpha leaves the original colour,
 * built with alpha 1, unchanged.
 */
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void RoundingToASizeAndWithAlpha()
    {
        Assert.Equal(1.5f, Utils.Math.RoundTo(1.6f, 0.5f));
        Assert.Equal(2.0f, Utils.Math.CeilTo(1.6f, 0.5f));
        Assert.Equal(1.5f, Utils.Math.FloorTo(1.9f, 0.5f));
        var color = new Color(0.1f, 0.2f, 0.3f);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.4f), color.WithAlpha(0.4f));
        Assert.Equal(1.0f, color.a);
    }
}
