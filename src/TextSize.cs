/*
 * Measures text width from per-character widths by temporarily setting the TextMesh text, reading
 * its renderer bounds and caching each result in a Hashtable. The constructor seeds the cache with
 * 'a' and the space, whose width is the width of "a a" minus two widths of 'a'. The width property
 * sums the cached widths and measures unseen characters on demand, restoring the original text
 * afterward; spacing between glyph pairs is not counted. Height is read from the current renderer
 * bounds.
 */
using System.Collections;
using UnityEngine;

public class TextSize {

    private Hashtable dict;
    private TextMesh textMesh;
    private Renderer renderer;


    public float width
    {
        get { return GetTextWidth(textMesh.text); }
    }
    public float height { get { return renderer.bounds.size.y; } }

    public TextSize(TextMesh tm) {
        textMesh = tm;
        renderer = tm.renderer;
        dict = new Hashtable();
        getSpace();
    }

    private void getSpace() {
        string origText = textMesh.text;

        textMesh.text = "a";
        float charWidth = renderer.bounds.size.x;

        textMesh.text = "a a";
        // If "a" is 0.2 wide and "a a" is 0.5 wide, the space is 0.5 - 0.4 = 0.1.
        float spaceSize = renderer.bounds.size.x - 2 * charWidth;
        MonoBehaviour.print("char< > " + spaceSize);
        dict.Add(' ', spaceSize);

        dict.Add('a', charWidth);

        textMesh.text = origText;
    }

    public float GetTextWidth(string s) {
        char[] chars = s.ToCharArray();
        float width = 0f;
        char c;

        string origText = textMesh.text;

        for (int i = 0; i < chars.Length; i++) {
            c = chars[i];
            if (dict.ContainsKey(c))
                width += (float) dict[c];
            else {
                // An unseen character is measured alone once, and later lookups reuse the cached
                // width.
                textMesh.text = string.Empty + c;
                float charWidth = renderer.bounds.size.x;
                dict.Add(c, charWidth);
                width += charWidth;
            }
        }
        textMesh.text = origText;
        return width;
    }

}
