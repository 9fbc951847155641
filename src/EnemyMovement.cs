/*
 * Steers an enemy on each physics step: it picks a direction from its EnemyIdentity attack type,
 * faces and pushes that way, then caps its speed.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float maxSpeed;
    public float accel;

    private EnemyIdentity _id;
    private Rigidbody2D _rb;

    private Vector2 _enemyDir;

    private void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _id = GetComponent<EnemyIdentity>();
    }

    private void FixedUpdate()
    {
        GetDirectionInputs();
        MoveShip();
    }

    private void MoveShip()
    {
        transform.up = _enemyDir;
        _rb.AddForce(_enemyDir * accel);

        SpeedControl();
    }

    private void SpeedControl()
    {
        // The whole velocity is rescaled rather than each axis, e.g. (6, 8) with maxSpeed 5
        // becomes (3, 4).
        if (_rb.velocity.magnitude > maxSpeed)
        {
            Vector3 lockedVelocity = _rb.velocity.normalized * maxSpeed;
            _rb.velocity = lockedVelocity;
        }
    }

    private void GetDirectionInputs()
    {
        // Only Ram sets a direction, straight at the player; the other types keep the previous
        // _enemyDir, which starts at zero and so adds no force.
        switch (_id.attackType)
        {
            case EnemyIdentity.AttackTypes.Ram:
                _enemyDir = (FindObjectOfType<PlayerShipIdentity>().gameObject.transform.position - transform.position).normalized;
                break;
        }
    }
}
