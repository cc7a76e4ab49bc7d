// The player's commands, one a line: what NGUI's camera and the device deliver to the game in Unity.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Runs one command; false once the game has quit.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        // At most three parts, so a third part keeps its inner spaces: "type Name hello world"
        // gives Name and the whole text "hello world".
        string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line does nothing and keeps the loop running.
        if (parts.Length == 0) return true;
        // A command with no argument gets an empty name, which Find reports as unknown.
        string arg = parts.Length > 1 ? parts[1] : "";
        Host.RunStarts();
        switch (parts[0])
        {
            case "wait":
                // A missing or unreadable time parses as 0.
                Host.Run(ParseFloat(arg));
                return true;
            case "press":
            case "release":
            case "click":
            {
                GameObject go = Find(arg, output);
                if (go == null) return true;
                // A click sends only OnClick; press and release send OnPress with true or false.
                if (parts[0] == "click") Host.Send(go, "OnClick");
                else Host.Send(go, "OnPress", parts[0] == "press");
                Host.Step();
                return true;
            }
            case "drag":
            {
                GameObject go = Find(arg, output);
                UIProgressBar bar = go == null ? null : go.GetComponent<UIProgressBar>();
                if (bar == null)
                {
                    // Find has already reported a missing name, so only a found object without a
                    // bar gets this line.
                    if (go != null) output.WriteLine("no slider: " + arg);
                    return true;
                }
                // As NGUI does: the touch puts the value where it lands, then the press and release arrive.
                bar.value = ParseFloat(parts.Length > 2 ? parts[2] : "0");
                Host.Send(go, "OnPress", true);
                Host.Send(go, "OnPress", false);
                Host.Step();
                return true;
            }
            case "key":
            {
                KeyCode key;
                // Parsing ignores case, so "escape" matches KeyCode.Escape.
                if (!Enum.TryParse(arg, true, out key))
                {
                    output.WriteLine("unknown key: " + arg);
                    return true;
                }
                Host.PressKey(key);
                Host.Step();
                return true;
            }
            case "type":
            {
                GameObject go = Find(arg, output);
                UIInput input = go == null ? null : go.GetComponent<UIInput>();
                if (input == null)
                {
                    if (go != null) output.WriteLine("no input: " + arg);
                    return true;
                }
                // The whole text replaces the field before Submit; with no text, an empty string
                // is submitted.
                input.value = parts.Length > 2 ? parts[2] : "";
                input.Submit();
                Host.Step();
                return true;
            }
            case "screen":
                Screen(output);
                return true;
            case "quit":
                Host.Quit();
                // False makes Program's loop stop reading commands.
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                return true;
        }
    }

    private static float ParseFloat(string s)
    {
        float f;
        // The invariant culture reads "0.5" the same under any locale; anything unparsable gives
        // 0.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
    }

    private static GameObject Find(string name, TextWriter output)
    {
        // Inactive objects are skipped, and when names repeat, the first match in LiveObjects
        // wins.
        GameObject go = Host.LiveObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        if (go == null) output.WriteLine("unknown name: " + name);
        return go;
    }

    /// <summary>
    /// The scene's name, then each visible label and bar.
    /// </summary>
    private static void Screen(TextWriter output)
    {
        output.WriteLine("scene: " + Application.loadedLevelName);
        foreach (GameObject go in Host.LiveObjects.Where(g => g.activeInHierarchy))
        {
            foreach (UIWidget w in go.GetComponents<UIWidget>())
            {
                // Disabled or fully transparent widgets print nothing.
                if (!w.enabled || w.alpha <= 0f) continue;
                UILabel label = w as UILabel;
                UIBasicSprite sprite = w as UIBasicSprite;
                // A label prints its text; a sprite prints only while partly filled, so 0.456
                // prints "0.46" and a full sprite prints nothing.
                if (label != null) output.WriteLine(go.name + ": " + label.text);
                else if (sprite != null && sprite.fillAmount < 1f) output.WriteLine(go.name + ": " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            }
            foreach (UIProgressBar bar in go.GetComponents<UIProgressBar>())
            {
                // An enabled bar always prints its value, full or not, with at most two decimals.
                if (bar.enabled) output.WriteLine(go.name + ": " + bar.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
    }
}
