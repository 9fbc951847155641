/*
 * Opens targetDoor while the player ship is inside this trigger and closes it on exit;
 * DoorController still keeps the door shut while it is locked.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    public DoorController targetDoor;

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<PlayerShipIdentity>())
        {
            targetDoor.isOpen = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<PlayerShipIdentity>())
        {
            targetDoor.isOpen = false;
        }
    }
}
