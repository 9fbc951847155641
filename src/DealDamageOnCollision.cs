/*
 * Holds only a serialized damage amount and has no behaviour of its own.
 */
using UnityEngine;

public class DealDamageOnCollision : MonoBehaviour
{
    public int damageAmount;
}
