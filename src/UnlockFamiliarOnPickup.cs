/*
 * Unlocks a dragon through UserData, by the serialized _num (default -1), when its Drop is picked
 * up.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class UnlockFamiliarOnPickup : MonoBehaviour
{
	[SerializeField]
	private int _num = -1;
	
	private void Awake()
	{
		GetComponent<Drop>().OnItemPickedUp += OnItemPickup;
	}
	
	private void OnDestroy()
	{
		GetComponent<Drop>().OnItemPickedUp -= OnItemPickup;
	}
	
	private void OnItemPickup(PlayerBehaviour pb)
	{
		UserData.Instance.UnlockDragon(_num);
	}
}
