using UnityEngine;

/// <summary>
/// Colour blends that go round the hue circle instead of straight through RGB, so red to green
/// passes through yellow rather than brown.
/// </summary>
public static class Colorx
{
    /// <summary>
    /// Hue takes the shorter way round; saturation, value and alpha are lerped. t is clamped to
    /// 0..1. A grey end has no hue of its own and takes the other end's.
    /// </summary>
    public static Color Slerp(Color a, Color b, float t)
    {
        t = Mathf.Clamp01(t);
        Vector3 hsvA = ToHSV(a);
        Vector3 hsvB = ToHSV(b);
        if (hsvA.y <= 0f)
        {
            hsvA.x = hsvB.x;
        }
        else if (hsvB.y <= 0f)
        {
            hsvB.x = hsvA.x;
        }

        float hueDelta = hsvB.x - hsvA.x;
        if (hueDelta > 0.5f)
        {
            hueDelta -= 1f;
        }
        else if (hueDelta < -0.5f)
        {
            hueDelta += 1f;
        }
        float hue = Mathf.Repeat(hsvA.x + hueDelta * t, 1f);

        Color col = FromHSV(hue, Mathf.Lerp(hsvA.y, hsvB.y, t), Mathf.Lerp(hsvA.z, hsvB.z, t));
        col.a = Mathf.Lerp(a.a, b.a, t);
        return col;
    }

    /// <summary>
    /// Hue, saturation and value, each 0..1, as x, y, z.
    /// </summary>
    private static Vector3 ToHSV(Color c)
    {
        float max = Mathf.Max(c.r, Mathf.Max(c.g, c.b));
        float min = Mathf.Min(c.r, Mathf.Min(c.g, c.b));
        float range = max - min;
        float hue = 0f;
        if (range > 0f)
        {
            if (max == c.r)
            {
                hue = (c.g - c.b) / range;
            }
            else if (max == c.g)
            {
                hue = 2f + (c.b - c.r) / range;
            }
            else
            {
                hue = 4f + (c.r - c.g) / range;
            }
            hue = Mathf.Repeat(hue / 6f, 1f);
        }
        return new Vector3(hue, max > 0f ? range / max : 0f, max);
    }

    private static Color FromHSV(float h, float s, float v)
    {
        float sector = h * 6f;
        int i = Mathf.FloorToInt(sector) % 6;
        float f = sector - Mathf.Floor(sector);
        float p = v * (1f - s);
        float q = v * (1f - s * f);
        float u = v * (1f - s * (1f - f));
        switch (i)
        {
            case 0: return new Color(v, u, p);
            case 1: return new Color(q, v, p);
            case 2: return new Color(p, v, u);
            case 3: return new Color(p, q, v);
            case 4: return new Color(u, p, v);
            default: return new Color(v, p, q);
        }
    }
}
