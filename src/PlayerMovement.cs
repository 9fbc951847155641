/*
 * Moves the player ship with physics, using PlayerMovementInput. Each step copies the aim
 * direction and works out whether a movement key is held. It then faces the aim, adds forward and
 * sideways force, and caps the speed. isMoving is public and is read by PlayerAudioManager.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [Header(
        "This script needs a rigidbody2D and a PlayerMovementInput in order to function properly")]
    [UnityEngine.Tooltip("Max speed of the ship")]
    public float maxSpeed;

    public float acceleration;

    private Rigidbody2D _rb;
    private PlayerMovementInput _playerInput;

    private Vector2 _playerDir;

    private bool _isMovingVertically;
    private bool _isMovingHorizontally;
    public bool isMoving;


    private void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _playerInput = GetComponent<PlayerMovementInput>();
    }

    private void FixedUpdate()
    {
        _playerDir = _playerInput.playerDirection;

        CheckMovementState();

        MoveShip();
    }

    private void MoveShip()
    {
        transform.up = _playerDir;

        //Add force forwards
        if (isMoving)
        {
            // verticalDirection scales the push, so up pushes toward the aim and down pushes away
            // from it.
            _rb.AddForce(_playerDir * acceleration * _playerInput.verticalDirection);
        }

        //Add force sidewards
        var rotation = new Vector2(-_playerDir.y, _playerDir.x);
        // The perpendicular is the aim turned 90 degrees counterclockwise, negated by horizontal
        // input at half strength. For example, aim (0, 1) gives (-1, 0), and horizontal input 1
        // gives a force of (accel/2, 0), to the right.
        _rb.AddForce(rotation * acceleration * -_playerInput.horizontalDirection / 2);


        SpeedControl();
    }

    private void SpeedControl()
    {
        if (_rb.velocity.magnitude > maxSpeed)
        {
            Vector3 lockedVelocity = _rb.velocity.normalized * maxSpeed;
            _rb.velocity = lockedVelocity;
        }
    }

    private void CheckMovementState()
    {
        // Cleared each step, so isMoving says whether a key is held now.
        _isMovingHorizontally = false;
        _isMovingVertically = false;
        isMoving = false;

        if (_playerInput.horizontalDirection != 0)
        {
            _isMovingHorizontally = true;
        }

        if (_playerInput.verticalDirection != 0)
        {
            _isMovingVertically = true;
        }

        if (_isMovingVertically || _isMovingHorizontally)
        {
            isMoving = true;
        }
    }
}
