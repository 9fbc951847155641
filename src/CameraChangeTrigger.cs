/*
 * While the player ship stays in this trigger, it sends a camera mode, a zoom and an optional
 * position to the scene's CameraController on every physics step.
 */
using UnityEngine;

public class CameraChangeTrigger : MonoBehaviour
{
    [Header("Needs a CameraController with a camera!")] public float targetZoom;
    public bool changePosition;

    public Vector2 targetPos;

    public CameraController.CameraMode targetMode;

    private CameraController _cameraController;

    private void Start()
    {
        _cameraController = FindObjectOfType<CameraController>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.GetComponent<PlayerShipIdentity>())
        {
            _cameraController.ChangeMode(targetMode);
            _cameraController.ZoomCamera(targetZoom);
            // MoveCamToPos runs after ChangeMode and sets StaticCamera itself, so when
            // changePosition is on, targetMode is overridden.
            if (changePosition)
            {
                _cameraController.MoveCamToPos(targetPos);
            }
        }
    }
}
