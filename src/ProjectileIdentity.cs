/*
 * Caches this object's Rigidbody2D at Start and holds a serialized orginSpeed value.
 */
using UnityEngine;

public class ProjectileIdentity : MonoBehaviour
{
    [Header("This script requires a rigidbody2D!")]
    [Space] //Identity
    public float orginSpeed;

    [HideInInspector] public Rigidbody2D projectileRigidbody;

    private void Start()
    {
        projectileRigidbody = GetComponent<Rigidbody2D>();
    }
}
