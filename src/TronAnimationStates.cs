/// <summary>
/// Tron's animator states that the scripts tell apart. Idle comes first, so a new hero is in no
/// attack.
/// </summary>
public enum TronAnimationStates {
    Idle,
    Kick,
    Punch
}
