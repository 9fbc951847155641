/*
 * Calls the overridable OnFire while canShoot is set, the fire key is held and more than
 * firingInterval seconds have built up.
 */
using UnityEngine;


public class PlayerShootingInput : MonoBehaviour
{
    public KeyCode fireKeyCode = KeyCode.Mouse0;
    public bool canShoot;

    public float firingInterval;
    private float _firingIntervalTimer;


    public virtual void OnFire() //this is separated so I can add different firing types for future generations
    {
        Debug.Log("Fire");
    }

    private void FixedUpdate()
    {
        if (canShoot)
        {
            FireDetection();
        }
    }

    private void FireDetection()
    {
        _firingIntervalTimer += Time.fixedDeltaTime;

        // E.g. an interval of 0.25 with 0.02 s steps fires every 13 steps (0.26 s). The timer
        // keeps growing while the key is up, so the next press fires at once.
        if (_firingIntervalTimer > firingInterval)
        {
            if (Input.GetKey(fireKeyCode))
            {
                OnFire();
                _firingIntervalTimer = 0;
            }
        }
    }
}
