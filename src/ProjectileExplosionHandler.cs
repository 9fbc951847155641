/*
 * On any collision, spawns explosionObject at the projectile's position and rotation, then
 * destroys the projectile.
 */
using UnityEngine;

public class ProjectileExplosionHandler : MonoBehaviour
{
    [Header("an explosionObject must have a explosionIdentity!")]
    public GameObject explosionObject;

    private ProjectileIdentity _identity;

    private void Start()
    {
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        Explode();
    }

    private void Explode()
    {
        Instantiate(explosionObject, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
