using UnityEngine;

/// <summary>
/// Health of the player or of an enemy. An enemy whose health reaches 0 reports its kill to the
/// GameManager once and is removed; the player's health stays at 0 for the GameManager to see.
/// </summary>
public class DamageManager : MonoBehaviour
{
    [SerializeField]
    private int hp = 100;

    /// <summary>
    /// Set on an enemy the scene places itself, whose kill counts as a tower kill.
    /// </summary>
    [SerializeField]
    private bool isTowerEnemy;

    private bool isDead;

    public int GetHp()
    {
        return hp;
    }

    /// <summary>
    /// part is the tag of the collider that was hit ("Head" for a headshot), or null.
    /// </summary>
    public void ApplyDamage(int damage, Vector3 velocity, string part, float distance)
    {
        if (isDead)
            return;

        hp = Mathf.Max(hp - damage, 0);
        if (hp > 0 || gameObject.tag.Equals("Player"))
            return;

        isDead = true;
        if ("Head".Equals(part))
        {
            Singleton<GameManager>.Instance.SetHeadshotCount();
        }

        if (isTowerEnemy)
        {
            Singleton<GameManager>.Instance.SetTowerEnemiesKilledCount();
        }
        else
        {
            Singleton<GameManager>.Instance.SetEnemiesKilledCount();
        }
        Destroy(gameObject);
    }
}
