/*
 * Holds one MiniMenu value set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class TestSkillMenu : MonoBehaviour
{
	public MiniMenu menuOpen;
}
