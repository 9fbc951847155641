/*
 * Each frame while recieveInput is on, reads the raw horizontal and vertical axes and sets
 * playerDirection to the unit vector from the ship toward the mouse in world space.
 */
using UnityEngine;

//This script handles player's ship's movement input
public class PlayerMovementInput : MonoBehaviour
{
    [HideInInspector] public Vector2 playerDirection;

    public bool recieveInput;
    public float horizontalDirection;
    public float verticalDirection;

    private void Update()
    {
        void GetDirectionInputs() //Inputs related to movement of the ship
        {
            horizontalDirection = Input.GetAxisRaw("Horizontal");
            verticalDirection = Input.GetAxisRaw("Vertical");
        }

        // With recieveInput off, all three public fields keep their last values.
        if (recieveInput)
        {
            GetDirectionInputs();
            var direction = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) -
                            (Vector2)transform.position;
            playerDirection = direction.normalized;
        }
    }
}
