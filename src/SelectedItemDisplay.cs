/*
 * Shows the name, description and colors of a spell sent with the spell description message. Show
 * stores the title and description text and applies them at once if the object is active. If not,
 * OnEnable applies the saved values later. A null spell shows placeholder text in the default
 * color. UpdatePos moves the panel between its start position and a maximum target according to
 * the number of rows.
 */
using UnityEngine;

public class SelectedItemDisplay : MonoBehaviour 
{
    [SerializeField]
    private UISpellDisplay _spell;
    [SerializeField]
    private UILabel _title;
    [SerializeField]
    private UILabel _description;
    [SerializeField]
    private UISprite[] _coloredSprites;

    private Spell _savedSpell;
    private Vector3 _initPos;
    [SerializeField]
    private Transform _targetPosMax;
    [SerializeField]
    private MenuOffsetTransform _moffsetTransform;

    private string _savedTitle = string.Empty;
    private string _savedDesc = string.Empty;

    [SerializeField]
    private Color _initColor = Color.gray;

    void Awake()
    {
        _initPos = transform.position;
        Messenger<Spell, string>.AddListener(Messages.SPELL_DESCRIPTION_PANEL, Show);
    }

    void OnDestroy()
    {
        Messenger<Spell, string>.RemoveListener(Messages.SPELL_DESCRIPTION_PANEL, Show);
    }

    void OnEnable()
    {
        // Before any spell has been stored, enabling leaves the widgets as they are.
        if (_savedSpell != null)
        {
            UpdateSpell();
        }
    }

    void OnDisable()
    {
        if (_savedSpell != null && !UserData.IsQuitting)
        {
            _spell.HideSpell();
        }
    }

    public void UpdatePos(int numRows, int maxRows)
    {
        // Example: 2 of 4 rows places it halfway between the start and the max target. The float
        // cast keeps the division from truncating to 0.
        _moffsetTransform.UpdatePos(Vector3.Lerp(_initPos, _targetPosMax.position, numRows / (float)maxRows));
    }

    private void Show(Spell spell, string extraInfo)
    {
        // A null spell clears the saved spell but keeps the old strings, which UpdateSpell then
        // ignores in favor of placeholders.
        _savedSpell = spell;
        if (_savedSpell != null)
        {
            // For stacked items with visible stats, the stack total replaces the passed extra info
            // in the title.
            if (spell.StackCount > 1)
            {
                AttachableStatAdd addStat = spell.GetComponent<AttachableStatAdd>();
                if (addStat != null && addStat.ShowStats)
                {
                    extraInfo = addStat.InfoTotalStacks;
                }
            }

            _savedTitle = string.Format("{0}{1}", spell.UIDisplay.Name, extraInfo);
            // Underscores in the description become line breaks.
            _savedDesc = spell.UIDisplay.Description.Replace("_", "\n");
        }

        if (gameObject.activeSelf)
        {
            UpdateSpell();
        }
    }

    private void UpdateSpell()
    {
        if (_savedSpell != null)
        {
            _spell.UpdateSpell(_savedSpell.UIDisplay, gameObject.layer);

            _title.text = _savedTitle;
            _description.text = _savedDesc;

            MidevikValues.ApplyTextColor(_title, _savedSpell.UIDisplay.Col);
            MidevikValues.ApplyTextColor(_description, _savedSpell.UIDisplay.Col);
            ApplyColoredSprites(_savedSpell.UIDisplay.Col);
        }
        else
        {
            _spell.HideSpell();
            _title.text = "???";
            _description.text = "Item not found";

            MidevikValues.ApplyTextColor(_title, _initColor);
            MidevikValues.ApplyTextColor(_description, _initColor);
            ApplyColoredSprites(_initColor);
        }
    }

    private void ApplyColoredSprites(Color col)
    {
        for (int i = 0; i < _coloredSprites.Length; i++)
        {
            // Each sprite keeps its own alpha; only its color changes.
            MidevikValues.ApplyBkgColor(_coloredSprites[i], col, _coloredSprites[i].alpha);
        }
    }
}
