/*
 * Fires projectiles when the timed key check in PlayerShootingInput calls OnFire. Each shot spawns
 * the prefab at shootPos with the ship's rotation, sets its gravity and launches it toward the aim
 * taken from PlayerMovementInput on the same object.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerShooting : PlayerShootingInput
{
    [SerializeField] private Transform shootPos;
    [SerializeField] private GameObject projectile;
    [SerializeField] private float projectileGravity;
    [SerializeField] private float projectileInitialForce;

    public UnityEvent eOnShot;

    private void Start()
    {
        if (shootPos == null)
        {
            shootPos = transform;
        }

        if (eOnShot == null)
        {
            eOnShot = new UnityEvent();
        }
    }

    public override void OnFire()
    {
        GameObject firedProjectile = Instantiate(projectile, shootPos.position, transform.rotation);
        // A prefab without a Rigidbody2D is spawned but not launched, and eOnShot is not raised
        // for it.
        if (firedProjectile.GetComponent<Rigidbody2D>())
        {
            firedProjectile.GetComponent<Rigidbody2D>().gravityScale = projectileGravity;
            firedProjectile.GetComponent<Rigidbody2D>().AddForce(GetComponent<PlayerMovementInput>().playerDirection *
                                                                 projectileInitialForce, ForceMode2D.Impulse);

            eOnShot.Invoke();
        }
    }
}
