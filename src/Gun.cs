using UnityEngine;

/// <summary>
/// The player's rifle: the fire button shoots one bullet of the clip along the gun's forward, and
/// an empty clip reloads to ClipSize.
/// </summary>
public class Gun : MonoBehaviour
{
    [SerializeField]
    private int clipSize = 5;

    [SerializeField]
    private int damage = 100;

    [SerializeField]
    private float range = 500f;

    private int clip;

    public int ClipSize
    {
        get
        {
            return clipSize;
        }
    }

    public int Clip
    {
        get
        {
            return clip;
        }
    }

    private void Awake()
    {
        clip = clipSize;
    }

    private void Update()
    {
        if (ControlFreak2.CF2Input.GetButtonDown("Fire1"))
        {
            Shoot();
        }
    }

    /// <summary>
    /// The hit collider's tag is the part hit, so a collider tagged "Head" makes a headshot.
    /// </summary>
    private void Shoot()
    {
        clip--;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            Singleton<GameManager>.Instance.SetText(hit.collider.name, hit.collider.tag, hit.collider.gameObject);
            DamageManager manager = hit.collider.transform.root.GetComponent<DamageManager>();
            if (manager)
            {
                manager.ApplyDamage(damage, transform.forward, hit.collider.tag, hit.distance);
            }
        }

        if (clip <= 0)
        {
            clip = clipSize;
        }
    }
}
