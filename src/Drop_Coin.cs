/*
 * Adds _value to the picking player's cash when its Drop is picked up. It also exposes the value
 * and a serialized initial amount for other code.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class Drop_Coin : MonoBehaviour
{
	[SerializeField]
	private int _value;
	[SerializeField]
	private int _initAmount = 10;
	
	private void Awake()
	{
		GetComponent<Drop>().OnItemPickedUp += OnItemPickedUp;
	}
	
	private void OnDestroy()
	{
		GetComponent<Drop>().OnItemPickedUp -= OnItemPickedUp;
	}
	
	private void OnItemPickedUp(PlayerBehaviour pB)
	{
		pB.AddCash(_value);
	}
	
	public int Value
	{
		get
		{
			return _value;
		}
	}
	
	public int InitAmount
	{
		get
		{
			return _initAmount;
		}
	}
}
