using UnityEngine;

/// <summary>
/// An enemy's bullet, pushed by an impulse: what it hits takes its damage if it has a
/// DamageManager, and the bullet is removed.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    private int damage;

    private Vector3 startPosition;

    private void Awake()
    {
        startPosition = transform.position;
    }

    public void SetDamageBullet(int value)
    {
        damage = value;
    }

    private void OnCollisionEnter(Collision col)
    {
        DamageManager manager = col.collider.GetComponent<DamageManager>();
        if (manager)
        {
            manager.ApplyDamage(damage, GetComponent<Rigidbody>().velocity, col.collider.tag, Vector3.Distance(startPosition, col.contacts[0].point));
        }
        Destroy(gameObject);
    }
}
