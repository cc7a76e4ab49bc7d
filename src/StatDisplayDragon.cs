/*
 * Steps a group of child StatDisplay components through dragon indices, where -1 means all dragons
 * combined and is titled "Overall". The next and previous buttons move the index, wrapping between
 * -1 and the last familiar. Refresh passes the index to each child's Refresh and UpdateColors,
 * then sets the title and tints it from that familiar's locked-display colour. The title colours
 * captured in Awake come back for the overall view.
 */
using UnityEngine;

public class StatDisplayDragon : MonoBehaviour
{
    public UILabel _name;
    public Button _nextDragon;
    public Button _prevDragon;

    private StatDisplay[] _displays;
    private Color _initTextGradCol;
    private Color _initTextEffectCol;

    /// <summary>
    /// -1 is the overall view; any other value indexes Familiars.
    /// </summary>
    private int _currentDragon = -1;

    private void Awake()
    {
        _currentDragon = -1;

        _displays = GetComponentsInChildren<StatDisplay>();
        _initTextGradCol = _name.gradientBottom;
        _initTextEffectCol = _name.effectColor;

        for (int i = 0; i < _displays.Length; i++)
        {
            // Every child saves its background colour here, because StatDisplay's own Awake only
            // does so for Best displays.
            _displays[i].InitColor();
        }

        _nextDragon.OnButtonPress += NextDragon;
        _prevDragon.OnButtonPress += PrevDragon;
    }

    private void OnDestroy()
    {
        _nextDragon.OnButtonPress -= NextDragon;
        _prevDragon.OnButtonPress -= PrevDragon;
    }

    private void OnEnable()
    {
        Refresh();
    }

    private void Refresh()
    {
        for (int i = 0; i < _displays.Length; i++)
        {
            _displays[i].Refresh(_currentDragon);
            _displays[i].UpdateColors(_currentDragon);
        }

        if (_currentDragon > -1)
        {
            if (UserData.Instance.CheckDragonUnlocked(_currentDragon))
            {
                _name.text = UserData.Instance.FamiliarHolder.Familiars[_currentDragon].Display.Name;
            }
            else
            {
                _name.text = "Locked";
            }

            var col = UserData.Instance.FamiliarHolder.Familiars[_currentDragon].DisplayLocked.Col;
            // The outline is 25% of the way from black to the dragon colour and the gradient
            // bottom 40% of the way from white; locked dragons are tinted too.
            _name.effectColor = Color.Lerp(Color.black, col, 0.25f);
            _name.gradientBottom = Color.Lerp(Color.white, col, 0.4f);
        }
        else
        {
            _name.text = "Overall";
            _name.effectColor = _initTextEffectCol;
            _name.gradientBottom = _initTextGradCol;
        }
    }

    private void NextDragon(bool press)
    {
        if (press)
        {
            // Wraps past the last familiar to -1. Example with 3 familiars: -1, 0, 1, 2, -1.
            _currentDragon++;
            if (_currentDragon >= UserData.Instance.FamiliarHolder.Familiars.Length)
            {
                _currentDragon = -1;
            }

            Refresh();
        }
    }

    private void PrevDragon(bool press)
    {
        if (press)
        {
            // From -1 it goes to -2, which wraps to the last familiar index.
            _currentDragon--;
            if (_currentDragon < -1)
            {
                _currentDragon = UserData.Instance.FamiliarHolder.Familiars.Length - 1;
            }

            Refresh();
        }
    }
}
