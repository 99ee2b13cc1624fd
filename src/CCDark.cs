using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dims an image.
/// </summary>
public static class CCDark
{
    /// <summary>
    /// Sets the image's alpha on a 0-255 scale: 255 is fully shown, 150 is dimmed.
    /// </summary>
    public static void SetImage(Image image, float alpha255)
    {
        Color color = image.color;
        color.a = alpha255 / 255f;
        image.color = color;
    }
}
