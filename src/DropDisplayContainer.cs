/*
 * At Start, pairs the serialized spells with the DropDisplay children in hierarchy order and calls
 * Init on the i-th child with the i-th spell; there must be at least as many children as spells.
 */
using UnityEngine;

public class DropDisplayContainer : MonoBehaviour 
{
    [SerializeField]
    private DropDisplay _dropDisplay;
    [SerializeField]
    private Spell[] _spells;

	private void Start () 
    {
        DropDisplay[] displays = GetComponentsInChildren<DropDisplay>();
        InitObjects(displays);
	}

    private void InitObjects(DropDisplay[] display)
    {
        for (int i = 0; i < _spells.Length; i++)
        {
            display[i].Init(_spells[i]);
        }
    }
}
