/*
 * Empty marker component that other scripts use to find or recognise the player ship.
 */
using UnityEngine;

public class PlayerShipIdentity : MonoBehaviour
{
}
