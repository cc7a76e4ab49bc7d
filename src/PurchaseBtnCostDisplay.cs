/*
 * On Start, shows the linked purchase button's cost at its current level, if a button is assigned.
 */
using UnityEngine;

public class PurchaseBtnCostDisplay : MonoBehaviour {
	public PurchaseButton _btn;
	public UILabel _lbl;

	private void Start () {
		if (_btn != null) {
			_lbl.text = _btn.GetCost(_btn.Level).ToString();
		}
	}
}
