/*
 * Forwards every scale change of the UI spell to the particle effect's Scale.
 */
using UnityEngine;

public class VFXScaleWithUISpell : MonoBehaviour 
{
	public UISpell _spell;
	public VFX _vfx;

	private void Awake ()
	{
		_spell.OnUISpellScaled += OnScale;
	}

	private void OnDestroy()
	{
		_spell.OnUISpellScaled -= OnScale;
	}

	private void OnScale(float scale)
	{
		_vfx.Scale(scale);
	}
}
