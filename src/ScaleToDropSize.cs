/*
 * Sets this object's scale to the size used for spell drop icons.
 */
using UnityEngine;

public class ScaleToDropSize : MonoBehaviour
{
	private void Awake()
	{
		transform.localScale = Vector3.one * Drop_Spell.UISPELL_SIZE;
	}
}
