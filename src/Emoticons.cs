/*
 * Holds the text token for the coin emoticon as a constant.
 */
using UnityEngine;

public abstract class Emoticons {

	public const string Coin = "(coin)";
}
