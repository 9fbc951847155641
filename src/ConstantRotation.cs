/*
 * Spins the object about its z axis at force degrees per second.
 */
using UnityEngine;

public class ConstantRotation : MonoBehaviour
{
    [SerializeField] private float force;

    private void FixedUpdate()
    {
        transform.Rotate(Vector3.forward, force * Time.deltaTime);
    }
}
