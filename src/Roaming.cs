/// <summary>
/// The foot soldier's walk toward the hero, which EnemyScript switches off at death. It steers the
/// agent as EnemyCar does.
/// </summary>
public class Roaming : EnemyCar {
}
