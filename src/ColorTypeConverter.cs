/*
 * Formats a colour as a "#RRGGBB" hex string and drops alpha. Each channel is clamped to 0..1 and
 * its scaled value truncated, so 0.5 gives 127, or 7F.
 */
using UnityEngine;

public static class ColorTypeConverter
{
    public static string ToRGBHex(Color c)
    {
        return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
    }

    private static byte ToByte(float f)
    {
        f = Mathf.Clamp01(f);
        return (byte)(f * 255);
    }
}
