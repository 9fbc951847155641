/*
 * Pins the object to the player at z = -10 and sets the main camera's orthographic size from keys.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;

    private void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y, -10);
        if (Input.GetKey(KeyCode.X))
        {
            Camera.main.orthographicSize = 10;
        }

        if (Input.GetKey(KeyCode.Z))
        {
            Camera.main.orthographicSize = 5;
        }

        if (Input.GetKey(KeyCode.C))
        {
            // GetKey is true while held, so C grows the size by 1 on every frame it is down.
            Camera.main.orthographicSize += 1;
        }
    }
}
