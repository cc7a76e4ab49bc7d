/*
 * Shows a panel offering a spell reward for watching a video ad. GameAds events store the latest
 * reward and whether it was earned. Each update or enable redraws the panel: it shows the reward
 * tinted in the spell's colour when the reward is earned or an ad is ready, and otherwise hides it
 * and shrinks the background. The button starts an ad.
 */
using UnityEngine;

public class VideoAdBonusDisplay : MonoBehaviour
{
    public UIWidget _bonusDisplay;
    public UIWidget _bkg;
    public UISprite _bkgBonusDisplay;
    public int _bkgHeightBonus;
    public int _bkgHeightNoBonus;
    public UILabel _rewardText;
    public Button _btnReward;
    public UISpellDisplay _display;
    
    [SerializeField]
    private UISprite _rewardFg;
    [SerializeField]
    private UISprite _rewardBkg;

    private Vector3 _initRewardDisplayPos;
    private string _initRewardText;
    
    private Drop_Spell _lastReward;
    private bool _wasEarned;
    
    
    private void Awake()
    {
        // The initial label text is kept so it can be restored when an unearned reward is offered.
        _initRewardText = _rewardText.text;
        _initRewardDisplayPos = _bonusDisplay.transform.localPosition;
        // Starts hidden until a reward arrives.
        ShowRewardDisplay(false);
        
        GameAds.OnConnectionFailed += OnConnectionFailed;
        GameAds.OnRewardSet += OnAdRewardSet;

        _btnReward.OnButtonPress += OnPressBtn;
    }

    private void OnEnable()
    {
        UpdateDisplay();
    }

    private void OnDestroy()
    {
        GameAds.OnConnectionFailed -= OnConnectionFailed;
        GameAds.OnRewardSet -= OnAdRewardSet;
        _btnReward.OnButtonPress -= OnPressBtn;
    }

    private void OnPressBtn(bool press)
    {
        if (press)
            GameAds.ShowAd();
    }

    /// <summary>
    /// Only the label changes; the panel's visibility stays as it was.
    /// </summary>
    private void OnConnectionFailed() { _rewardText.text = "Can't connect"; }

    private void OnAdRewardSet(Drop_Spell reward, bool earned)
    {
        _lastReward = reward;
        _wasEarned = earned;
        UpdateDisplay();
    }


    private void UpdateDisplay()
    {
        // An earned reward is shown even when no ad is ready; an unearned one needs an ad ready.
        if(_lastReward != null  && (_wasEarned || GameAds.CheckAdReady()))
        {
            ShowRewardDisplay(true);
            
            // The watch button is hidden once the reward has been earned.
            NGUITools.SetActive(_btnReward.gameObject, !_wasEarned);
            _rewardText.text = _wasEarned ? "Reward" : _initRewardText;
            
            Color spell_col = _lastReward.Spell.UIDisplay.Col;
            _rewardFg.color = spell_col;
            MidevikValues.ApplyBkgColor(_rewardBkg, spell_col, _rewardBkg.alpha);
            MidevikValues.ApplyBkgColor(_bkgBonusDisplay, spell_col, _bkgBonusDisplay.alpha);
            MidevikValues.ApplyTextColor(_rewardText, spell_col);

            _display.UpdateSpell(_lastReward.Spell.UIDisplay, this.gameObject.layer);
        }
        else
        {
            ShowRewardDisplay(false);
        }
    }

    private void ShowRewardDisplay(bool show)
    {
        _bonusDisplay.gameObject.SetActive(show);
        if(show)
        {
            // The background height switches between two inspector values to fit the panel.
            _bkg.height = _bkgHeightBonus;
        }
        else
        {
            _bkg.height = _bkgHeightNoBonus;
            _display.HideSpell();
        }
    }
}
