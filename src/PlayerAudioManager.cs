/*
 * Plays player sounds through the scene's AudioManager. OnShot plays shootSound, and each physics
 * step starts moveSound while the ship is moving.
 */
using UnityEngine;

public class PlayerAudioManager : MonoBehaviour
{
    private PlayerMovement _movement;
    private PlayerShooting _shooting;

    private bool _hasShooting;
    private bool _hasMovement;

    public string shootSound;
    public string moveSound;
    public string sprintSound;

    private void Start()
    {
        if (GetComponent<PlayerShooting>())
        {
            _hasShooting = true;
            _shooting = GetComponent<PlayerShooting>();
        }

        if (GetComponent<PlayerMovement>())
        {
            _hasMovement = true;
            _movement = GetComponent<PlayerMovement>();
        }
    }

    private void FixedUpdate()
    {
        AudioManager audioManager = FindObjectOfType<AudioManager>();
        // The sound starts only when the clip is not already playing, so a moving ship restarts
        // moveSound when it ends rather than on every step. IsPlaying also logs on every call.
        if (_hasMovement && _movement.isMoving && !audioManager.IsPlaying(moveSound))
        {
            audioManager.Play(moveSound);
        }
    }

    public void OnShot()
    {
        FindObjectOfType<AudioManager>().Play(shootSound);
    }
}
