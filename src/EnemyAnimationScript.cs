/// <summary>
/// The foot soldier's animator states. EWalk comes first, the state a new soldier is in.
/// </summary>
public enum EnemyAnimationScript {
    EWalk,
    EHitreaction,
    EKick
}
