/*
 * Serializable pairing of a Drop with the chance value for it.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDrop {
	public Drop _drop;

	public float _dropChance;

}
