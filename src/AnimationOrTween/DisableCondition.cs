/*
 * Three disable choices whose values -1, 0 and 1 match Direction's signs.
 */
namespace AnimationOrTween
{
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
