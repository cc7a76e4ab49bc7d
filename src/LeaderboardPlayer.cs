/*
 * Shows one leaderboard row of labels over a background sprite. SetStats fills in the name, best
 * wave and items total, then colors the text white, or _outDatedVersionColor when the entry's
 * version isn't 0. Clear shows dashes over a given background color.
 */
using UnityEngine;

public class LeaderboardPlayer : MonoBehaviour
{
    public UISprite _bkg;
    public UILabel _pos;
    public UILabel _name;
    public UILabel _best;
    public UILabel _total;

    public Color _outDatedVersionColor = Color.red;


    public void SetPosition(int pos)
    {
        _pos.text = "" + pos;
    }

    public void SetStats(GameStats stats, Color bkgCol)
    {
        _bkg.color = bkgCol;
        _name.text = stats.Name;
        _best.text = "" + stats.GetStat(GameStatType.Waves);
        _total.text = "" + stats.GetStat(GameStatType.Items);
        MidevikValues.ApplyTextColor(_name, bkgCol);
        MidevikValues.ApplyTextColor(_best, bkgCol);
        MidevikValues.ApplyTextColor(_total, bkgCol);
        MidevikValues.ApplyTextColor(_pos, bkgCol);

        // These assignments come after ApplyTextColor, so they override whatever text color it
        // chose for the background.
        if (stats.Version != 0)
        {
            _name.color = _outDatedVersionColor;
            _best.color = _outDatedVersionColor;
            _total.color = _outDatedVersionColor;
            _pos.color = _outDatedVersionColor;
        }
        else
        {
            _name.color = Color.white;
            _best.color = Color.white;
            _total.color = Color.white;
            _pos.color = Color.white;
        }
    }

    public void Clear(Color col)
    {
        _name.text = "---";
        _best.text = "---";
        _total.text = "---";

        // The position label's text is left as it is; only its color is refreshed for the new
        // background.
        _bkg.color = col;
        MidevikValues.ApplyTextColor(_name, col);
        MidevikValues.ApplyTextColor(_best, col);
        MidevikValues.ApplyTextColor(_total, col);
        MidevikValues.ApplyTextColor(_pos, col);
	}
}
