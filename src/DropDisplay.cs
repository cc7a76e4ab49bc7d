/*
 * Shows one spell tile in a grid. Init asks UserData whether the spell is new, unlocked or locked,
 * and fills in the spell art and bar colour only for new or unlocked spells; ShowDisplay then sets
 * the "new" badge and the locked overlay to match. A press highlights the tile, sends the spell
 * and its extra stat text to the description panel and, for a new spell, saves it as unlocked. The
 * static DisplayPressed delegate, shared by all tiles, holds the un-highlight callback of the last
 * pressed tile, so pressing another tile first clears the previous highlight.
 */
using UnityEngine;
using System;

public class DropDisplay : MonoBehaviour {

    /// <summary>
    /// Progress bar colour while the tile is highlighted.
    /// </summary>
    public static readonly Color COL_WHITE = new Color(1f, 1f, 1f, 1f);

    [SerializeField]
    private Button _btn;
    [SerializeField]
    private UILabel _newLabel;
    [SerializeField]
    private UISprite _newSprite;
    [SerializeField]
    private UIWidget _lockedDisplay;
    [SerializeField]
    private UISpellDisplay _display;
    [SerializeField]
    private UISprite _progressBar;
    [SerializeField]
    private Animation _highlightAnim;

    private Spell _spell;
    private ItemUnlockedStatus _status;
    private bool _pressed = false;
    private Color _initColor;
    /// <summary>
    /// Static, so there is one slot for every instance; it holds OnDisplayPressed of the most
    /// recently pressed tile.
    /// </summary>
    private static Action DisplayPressed;

    [SerializeField]
    private float _animStartTime = 0.15f;

    /// <summary>
    /// Stays empty unless the spell has an AttachableStatAdd with ShowStats set; it is sent along
    /// with the description panel broadcast.
    /// </summary>
    private string _extraInfo = string.Empty;

	private void Awake () 
    {
        _btn.OnButtonPress += OnBtnPressed;
	}

    public void Init(Spell spell)
    {
        // For any status other than New or Unlocked, _spell stays unset and the tile keeps its
        // serialized look.
        _status = UserData.Instance.CheckItemUnlocked(spell.SpellID);

        if (_status == ItemUnlockedStatus.New || _status == ItemUnlockedStatus.Unlocked)
        {
            _spell = spell;
            AttachableStatAdd stat = _spell.GetComponent<AttachableStatAdd>();
            if (stat != null && stat.ShowStats)
            {
                _extraInfo = stat.GetExtraInfoStats(UserData.Instance.TotalAttributes);
            }

            _display.UpdateSpell(_spell.UIDisplay, gameObject.layer);
            _progressBar.color = _spell.UIDisplay.Col;
        }

        // Read after the spell colour has been applied, so PlayAnim(false) brings back this colour
        // after the white highlight.
        _initColor = _progressBar.color;

        ShowDisplay();
    }

    private void ShowDisplay()
    {
        switch (_status)
        {
            case ItemUnlockedStatus.New:
                _newLabel.alpha = 1f;
                _lockedDisplay.enabled = false;

                // New tiles tint the badge label and sprite with the spell colour, keeping the
                // sprite's current alpha.
                MidevikValues.ApplyTextColor(_newLabel, _spell.UIDisplay.Col);
                MidevikValues.ApplyBkgColor(_newSprite, _spell.UIDisplay.Col, _newSprite.alpha);
                break;
            case ItemUnlockedStatus.Unlocked:
                _newLabel.alpha = 0f;
                _lockedDisplay.enabled = false;
                break;
            default:
                _newLabel.alpha = 0f;
                _lockedDisplay.enabled = true;
                break;
        }
    }

    private void OnDestroy()
    {
        _btn.OnButtonPress -= OnBtnPressed;

        // Clears the shared slot no matter which tile last filled it.
        if (DisplayPressed != null)
        {
            DisplayPressed = null;
        }
    }

    private void OnDisplayPressed()
    {
        PlayAnim(false);
    }

    public void OnBtnPressed(bool press)
    {
        // Only a press of a tile not already pressed shows it; a release keeps the highlight.
        if (press && press != _pressed)
        {
            _pressed = press;

            // Runs before this tile registers itself below, so it un-highlights the previous tile
            // and not this one. Example: press A, then B; B calls A's OnDisplayPressed, then the
            // slot holds B's.
            if (DisplayPressed != null)
            {
                DisplayPressed();
            }

            PlayAnim(true);
            Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION_PANEL, _spell, _extraInfo);
            DisplayPressed = OnDisplayPressed;

            if (_status == ItemUnlockedStatus.New)
            {
                // The first press saves the spell as Unlocked, and ShowDisplay then hides the
                // badge.
                _status = ItemUnlockedStatus.Unlocked;
                UserData.Instance.SaveItemUnlocked(_spell.SpellID, _status);

                ShowDisplay();
            }
        }
    }

    private void PlayAnim(bool play)
    {
        if (play)
        {
            // AlwaysAnimate keeps the highlight playing regardless of renderer visibility; on stop
            // it goes back to BasedOnRenderers.
            _highlightAnim.cullingType = AnimationCullingType.AlwaysAnimate;
            // Playback starts _animStartTime seconds into the clip (0.15 by default), not at its
            // start.
            _highlightAnim[_highlightAnim.clip.name].time = _animStartTime;
            _highlightAnim.Play();
        }
        else
        {
            _highlightAnim.cullingType = AnimationCullingType.BasedOnRenderers;
            // Samples the clip at time 0 so the object returns to its first-frame pose before the
            // animation stops.
            _highlightAnim.gameObject.SampleAnimation(_highlightAnim.clip, 0f);
            _highlightAnim.Stop();     
        }

        // Mirrors the highlight, so after another tile clears it, a new press on this tile passes
        // the check in OnBtnPressed again.
        _pressed = play;

        if (_pressed)
        {
            _progressBar.color = COL_WHITE;
        }
        else
        {
            _progressBar.color = _initColor;
        }
    }

    public float Width
    {
        get
        {
            return _progressBar.width;
        }
    }
}
