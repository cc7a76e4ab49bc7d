/// <summary>
/// Attack phases an enemy can be in; Idle means no attack is running.
/// </summary>
public enum EnemyAttackState {
    Idle,
    OnTouchAttack, // Instant damage to player on touch (not dash)
    Attack_1, // Standard
    Attack_2, // Long mid attacks
    Attack_3, // rarely used,
    OnSpecialAttack_1, // Dash or something you don't want to display the telegraph for
    OnSpecialAttack_2
}
