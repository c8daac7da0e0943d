/*
 * Moves a projectile along its local forward axis at bulletSpeed units per second. On its first
 * collision it applies damage, shows a hit effect at the contact point and destroys itself.
 */
using UnityEngine;

public class MoverMissile : MonoBehaviour
{
    [SerializeField]
    private GameObject particleEffect;

    [SerializeField]
    private GameObject bloodEffect;

    [SerializeField]
    private float bulletSpeed = 1f;

    private Rigidbody rigidBody;
    private Vector3 startPosition;

    public GameObject painFadeObj;
    private Color PainColor = new Color(0.221f, 0f, 0f, 1f);
    public Texture2D painTexture;

    // Use this for initialization
    private void Start()
    {
        startPosition = transform.position;
        rigidBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    private void Update()
    {
        transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.collider.name);

        ContactPoint contact = col.contacts[0];
        // Turns the effect so its up axis matches the surface normal at the first contact.
        Quaternion contactRotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 contactPos = contact.point;
        
        DamageManager manager = col.collider.GetComponent<DamageManager>();

        if (manager)
        {
            // Fixed 50 damage, passing the Rigidbody velocity and the distance flown since Start.
            manager.ApplyDamage(50, rigidBody.velocity, null, Vector3.Distance(startPosition, contactPos));
            // A pain overlay fades over two seconds whenever an object with a DamageManager is
            // hit.
            GameObject newFade = Instantiate(painFadeObj);
            newFade.GetComponent<PainFade>().FadeIn(PainColor, painTexture, 2);
        }

        if (col.collider.tag.Equals("Player"))
        {
            
            Instantiate(bloodEffect, contactPos, contactRotation);
        }
        else
        {
            Instantiate(particleEffect, contactPos, contactRotation);
        }

        Destroy(gameObject);
    }
}
