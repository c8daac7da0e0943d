/// <summary>
/// Lists the enemy kinds, with None as the first, default value.
/// </summary>
public enum EnemyType {
    None,
    Static,
    Patrolling,
    Sniper,
    RPG
}
