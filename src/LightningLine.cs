/*
 * Wraps one two-point Vectrosity line so Lightning can reuse it as a bolt segment. Its alpha
 * scales both the drawn width and the opacity during fades. A line starts transparent and
 * inactive, and it is reset to that state whenever it goes back to the pool.
 */
using UnityEngine;
using Vectrosity;

public class LightningLine
{
    VectorLine _vLine;
    float _alpha = 1f;

    public LightningLine(Material mat)
    {
        _vLine = new VectorLine(Lightning.LINE_NAME, new Vector3[2], mat, 1, LineType.Discrete);
        _vLine.smoothWidth = false;
        _vLine.smoothColor = false;
        DeactivateLine();
    }

    public void SetPos(Vector3 sPt, Vector3 ePt)
    {
        _vLine.points3[0] = sPt;
        _vLine.points3[1] = ePt;
    }

    public void Draw(float width)
    {
        _vLine.active = true;
        // Alpha narrows the line as well as fading it, so fainter branches are also thinner.
        _vLine.SetWidth(width * _alpha);
        _vLine.Draw3D();
    }

    public void Fade(float percent)
    {
        // For example, a fade of 1 with an alpha of 0.75 gives white at 0.75 opacity.
        _vLine.SetColor(Color32.Lerp(Lightning.COL_CLEAR, Lightning.COL_WHITE, percent * _alpha));
    }

    public void DeactivateLine()
    {
        // The alpha goes back to 1 so a pooled line is reused at full strength.
        _alpha = 1f;
        Fade(0);
        _vLine.active = false;
    }

    public Vector3 StartPoint
    {
        get { return _vLine.points3[0]; }
    }
    public Vector3 EndPoint
    {
        get { return _vLine.points3[1]; }
    }

    public float Alpha
    {
        get { return _alpha; }
        set { _alpha = value; }
    }
}
