using UnityEngine;

/// <summary>
/// The studio's shared tints, the same ones SkillMenuColors applies to its purchase buttons.
/// </summary>
public static class MidevikValues
{
    /// <summary>
    /// The gradient goes 45% from white toward the colour and the outline 12.5% from black, so the
    /// text keeps readable on the tint.
    /// </summary>
    public static void ApplyTextColor(UILabel label, Color col)
    {
        label.gradientBottom = Color.Lerp(Color.white, col, 0.45f);
        label.effectColor = Color.Lerp(Color.black, col, 0.125f);
    }

    /// <summary>
    /// Lightens the colour a third toward white, then halves it toward black, keeping the alpha
    /// given (callers pass the sprite's own).
    /// </summary>
    public static void ApplyBkgColor(UISprite sprite, Color col, float alpha)
    {
        Color bkg = Color.Lerp(Color.Lerp(col, Color.white, 0.33f), Color.black, 0.5f);
        bkg.a = alpha;
        sprite.color = bkg;
    }
}
