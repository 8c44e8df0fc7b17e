using UnityEngine;

class ColorUtility
{
    /// <summary>
    /// Luminance is a 0..1 weighted sum: pure yellow (1,1,0) gives 0.886, so the ratio is 1.05 /
    /// 0.936 ≈ 1.12, under 4.5, and it counts as too bright.
    /// </summary>
    public static bool IsColorTooBrightForWhiteText(Color backgroundColor)
    {
        // Calculate the relative luminance of the background color
        float luminance = (299f * backgroundColor.r + 587f * backgroundColor.g + 114f * backgroundColor.b) / 1000f;

        // Calculate the contrast ratio with white (255, 255, 255) text
        float contrastRatio = (1f + 0.05f) / (luminance + 0.05f);

        // If the contrast ratio is less than 4.5 (the minimum accepted ratio for normal text),
        // the color is considered too bright for white text.
        float minAcceptedContrastRatio = 4.5f;

        return contrastRatio < minAcceptedContrastRatio;
    }

    /// <summary>
    /// Euclidean distance in RGB, from 0 up to √3 ≈ 1.732 between black and white.
    /// </summary>
    public static float ColorDistance(Color color1, Color color2)
    {
        float dr = Mathf.Abs(color1.r - color2.r);
        float dg = Mathf.Abs(color1.g - color2.g);
        float db = Mathf.Abs(color1.b - color2.b);
        return Mathf.Sqrt(dr * dr + dg * dg + db * db);
    }
    
    public static Color RandomColor()
    {
        return new Color(Random.value, Random.value, Random.value);
    }
}
