/*
 * Recolours a purchase panel's background sprites and label gradients whenever the
 * PurchaseInfoWindow on the same object reports a purchase update. Awake subscribes and OnDestroy
 * unsubscribes on that same component, so the handler stays attached for this object's lifetime,
 * and ExecuteInEditMode makes this happen in the editor too. Unavailable buttons get the fixed
 * _bkgCol, and all other states derive their colours from the button's own colour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SkillMenuColors : MonoBehaviour {
    public Color _bkgCol;
    [SerializeField]
    private UISprite[] _bkg;
    [SerializeField]
    private UILabel[] _labels;
    // Use this for initialization
    void Awake() {
        GetComponent<PurchaseInfoWindow>().OnPurchaseUpdated += OnBtnUpdate;
    }
    void OnDestroy() {
        GetComponent<PurchaseInfoWindow>().OnPurchaseUpdated -= OnBtnUpdate;
    }

    private void OnBtnUpdate(PurchaseButton pbtn) {
        
        // The unavailable case uses _bkgCol as is for the backgrounds, without the lightening and
        // darkening that UpdateColors applies.
        if (pbtn.Status == PurchaseButton.ButtonStatus.NotAvailable) {
            for (int i = 0; i < _bkg.Length; i++) {
                _bkg[i].color = _bkgCol;
            }
            // Labels get a gradient 45% of the way from white to _bkgCol and an effect colour only
            // 12.5% away from black.
            Color topCol = Color.Lerp(Color.white, _bkgCol, 0.45f);
            Color bottomCol = Color.Lerp(Color.black, _bkgCol, 0.125f);


            for (int i = 0; i < _labels.Length; i++) {
                _labels[i].gradientBottom = topCol;
                _labels[i].effectColor = bottomCol;

            }
        } else {
            UpdateColors(pbtn.BtnColor);
        }
    }

    void UpdateColors(Color col) {
        for (int i = 0; i < _bkg.Length; i++) {
            // The button colour is lightened a third toward white and then halved toward black, so
            // pure red (1,0,0) becomes (1,0.33,0.33) and then (0.5,0.165,0.165).
            _bkg[i].color = Color.Lerp(Color.Lerp(col, Color.white, 0.33f), Color.black, 0.5f);
        }

        Color topCol = Color.Lerp(Color.white, col, 0.45f);
        Color bottomCol = Color.Lerp(Color.black, col, 0.125f);

        for (int i = 0; i < _labels.Length; i++) {
            _labels[i].gradientBottom = topCol;
            _labels[i].effectColor = bottomCol;

        }
    }

}
