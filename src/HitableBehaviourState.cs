/// <summary>
/// Eight behaviour states, with Default 0 and Death 1 ahead of attacks and movements.
/// </summary>
public enum HitableBehaviourState {
    Default,
    Death,
    Attack_1,
    Attack_2,
    Attack_3,
    Movement_1,
    Movement_2,
    Movement_3
}
