/*
 * A Button that shows a chest's text and a status: Buy when affordable, else Open when a key is
 * held, else Locked. It tints the buy sprite with that status's color and derives the message
 * label's gradient and outline from the same color. ChestOpened hides the whole object.
 */
using UnityEngine;

public class Button_Chest : Button
{
    [SerializeField]
    private UILabel _label;
    [SerializeField]
    private UILabel _labelMessage;
    [SerializeField]
    private UISprite _buyBtn;
    [SerializeField]
    private Color _colBuy;
    [SerializeField]
    private Color _colUnlock;
    [SerializeField]
    private Color _colLocked;

    public enum BuyStatus { Buy, Unlock, Lock }
    
    public void SetText(string text, bool affordable, bool hasKey)
    {
        _label.text = text;

        Color buyColor;

        BuyStatus status = BuyStatus.Lock;
        _labelMessage.text = "Locked";

        // Affordability wins over the key, so affordable and hasKey both true gives Buy.
        if (affordable) { status = BuyStatus.Buy; _labelMessage.text = "Buy"; }
        else if (hasKey) { status = BuyStatus.Unlock; _labelMessage.text = "Open"; }

        switch (status)
        {
            case BuyStatus.Buy:
                buyColor = _colBuy;
                break;
            case BuyStatus.Unlock:
                buyColor = _colUnlock;
                break;
            case BuyStatus.Lock:
                buyColor = _colLocked;
                break;
            default:
                buyColor = _colLocked;
                break;
        }

        _buyBtn.color = buyColor;
        // The gradient is 20% of the way from white to the status color and the outline 26.6% from
        // black; a pure red status gives a bottom gradient of (1, 0.8, 0.8).
        _labelMessage.gradientBottom = Color.Lerp(Color.white, buyColor, 0.2f);
        _labelMessage.effectColor = Color.Lerp(Color.black, buyColor, 0.266f);
    }

    public void ChestOpened()
    {
        gameObject.SetActive(false);
    }
}
