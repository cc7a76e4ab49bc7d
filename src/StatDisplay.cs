/*
 * Writes one game statistic into a label. The value comes from UserData by sort (such as Best) and
 * stat type, for one dragon index or for -1 meaning all dragons. It refreshes on enable and
 * whenever UserData raises OnDataLoaded. For a Best display with no dragon chosen, it also tints
 * its background and text in the colour of the dragon UserData reports as best for that stat,
 * falling back to the colour saved by InitColor. StatDisplayDragon covers the per-dragon case by
 * calling Refresh and UpdateColors with its own index.
 */
using UnityEngine;

public class StatDisplay : MonoBehaviour 
{
    public UILabel _stat;
    public UISprite _bkg;
    public GameStatType _statType;
    public GSTSort _statSort;

    /// <summary>
    /// Captured by InitColor; UpdateColors falls back to it when the dragon index is negative.
    /// </summary>
    private Color _initCol;

    private void Awake()
    {
        // Only Best displays need their initial colour here; StatDisplayDragon calls InitColor
        // on its own children.
        if (_statSort == GSTSort.Best)
        {
            InitColor();
        }
    }

    private void OnEnable()
    {
        // Refreshes before subscribing so the label is current as soon as it is enabled.
        Refresh();
        UserData.OnDataLoaded += Refresh;
    }

    private void OnDisable()
    {
        UserData.OnDataLoaded -= Refresh;
    }

    /// <summary>
    /// Handler for OnDataLoaded; -1 requests the all-dragons value.
    /// </summary>
    private void Refresh()
    {
        Refresh(-1);
    }

    public void InitColor()
    {
        _initCol = _bkg.color;
    }

    public void Refresh(int dragonNum)
    {
        string text;

        switch (_statType)
        {
            case GameStatType.BulletHit:
                int firedBullets = UserData.Instance.GetGameStat(_statSort, GameStatType.BulletFired, dragonNum);
                // Hits are read into a float so the division is not integer division. Example: 30
                // hits of 40 fired gives "75%"; 1 of 3 gives "33.3%".
                float hitBullets = UserData.Instance.GetGameStat(_statSort, GameStatType.BulletHit, dragonNum);
                // With nothing fired the text is "0%", so there is no division by zero.
                if (firedBullets > 0)
                {
                    string str = "{0}%";
                    float hitPercent = (hitBullets / firedBullets) * 100;
                    text = string.Format(str, hitPercent.ToString("0.#"));
                }
                else
                {
                    text = "0%";
                }
                break;
            case GameStatType.GameTime:
                text = GetTimeText(UserData.Instance.GetGameStat(_statSort, _statType, dragonNum));
                break;
            default:
                text = UserData.Instance.GetGameStat(_statSort, _statType, dragonNum).ToString();
                break;
        }

        // Only the overall Best view picks its colour here; with a dragon chosen,
        // StatDisplayDragon calls UpdateColors itself.
        if (_statSort == GSTSort.Best && dragonNum == -1)
        {
            UpdateColors(UserData.Instance.GetBestDragonByStat(_statType));
        }

        _stat.text = text;
    }

    public void UpdateColors(int dragonNum)
    {
        // A negative index restores the colour saved by InitColor.
        if (dragonNum >= 0)
        {
            Color col = FamiliarHolder.GetDragonColor(dragonNum);
            _bkg.color = col;
            MidevikValues.ApplyTextColor(_stat, col);
        }
        else
        {
            _bkg.color = _initCol;
            MidevikValues.ApplyTextColor(_stat, _initCol);
        }
    }

    /// <summary>
    /// Treats the value as minutes. Best: 135 gives "2h 15m". Other sorts: 150 gives "2.5h".
    /// Under an hour both show minutes.
    /// </summary>
    private string GetTimeText(int time)
    {
        int totalTime = time;
        int hours = Mathf.FloorToInt(totalTime / 60f);

        if (_statSort == GSTSort.Best)
        {
            if (hours > 0)
            {
                // Remainder after whole hours, so 135 becomes 2 hours and 15 minutes.
                totalTime = totalTime % 60;
                return string.Format("{0}h {1}m", hours, totalTime);
            }
            else
            {
                return string.Format("{0}m", totalTime);
            }           
        }
        else
        {
            if (hours > 0)
            {
                // Examples: 60 gives "1h" and 90 gives "1.5h".
                return string.Format("{0}h", (totalTime / 60f).ToString("#.#"));
            }
            else
            {
                return string.Format("{0}m", totalTime);
            }
        }
    }
}
