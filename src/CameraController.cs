using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Needs a Camera on this object and a PlayerShipIdentity in the scene at Start.
    /// </summary>
    [Header("This script is designed for singleplayer. Needs a Camera and PlayerShipIdentity")] [SerializeField]
    private CameraMode currentMode;

    [SerializeField] private float zoom;
    [SerializeField] private float zoomSmoothing;
    [SerializeField] private float moveSmoothing;

    //privates
    private Vector2 _movePos;
    private GameObject _player;
    private Camera _cam;
    private Vector3 _playerPos;

    private bool _shouldStartZoom;

    private void Start()
    {
        // StaticCamera holds this starting point until MoveCamToPos sets another.
        _movePos = transform.position;
        _player = FindObjectOfType<PlayerShipIdentity>().gameObject;

        _cam = GetComponent<Camera>();
    }

    private void Update()
    {
        // A z of -10 keeps the camera in front of sprites at z 0.
        _playerPos = new Vector3(_player.transform.position.x, _player.transform.position.y, -10);
        CameraModeHandler();
        ZoomHandler();
        if (currentMode == CameraMode.StaticCamera)
        {
            MoveHandler();
        } //if we're in static camera mode, we need it to be able to move
    }

    private void MoveHandler()
    {
        // Moves a fixed fraction per frame: with moveSmoothing 0.1 the camera covers 10% of the
        // remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, new Vector3(_movePos.x, _movePos.y, -10), moveSmoothing);
    }

    private void CameraModeHandler() //determines the camera's following behaviour
    {
        switch (currentMode)
        {
            case CameraMode.SmoothFollowPlayer:
                SmoothFollow();
                break;
            case CameraMode.StaticCamera:
                Static();
                break;
            case CameraMode.FixedFollowPlayer:
                FixedFollow();
                break;
            case CameraMode.MiddleToPlayer:
                MiddleToPlayer();
                break;
        }
    }

    //A bit more detailed modes, used in cutscenes and zone specific e.g. Space shooting
    private void MiddleToPlayer() //focuses on the middle point between screen and player
    {
        // Halves the remaining gap to the player each frame.
        transform.position = Vector3.Lerp(transform.position, _playerPos, 0.5f);
    }

    private void ZoomHandler()
    {
        if (_shouldStartZoom)
        {
            // Same per-frame fraction as movement, applied to the orthographic size.
            _cam.orthographicSize = Mathf.Lerp(_cam.orthographicSize, zoom, zoomSmoothing);
        }

        if (_cam.orthographicSize == zoom)
        {
            _shouldStartZoom = false;
        }
    }

    private void FixedFollow() //follows the player with a constant position
    {
        transform.position = _playerPos;
    }

    private void SmoothFollow() //Smoothly follows the player based on "move smoothing"
    {
        var newPos = Vector3.Lerp(transform.position, _playerPos, moveSmoothing);
        transform.position = newPos;
    }

    private void Static()
    {
    }


    //PUBLICS
    public void ZoomCamera(float wantedZoom)
    {
        zoom = wantedZoom;
        _shouldStartZoom = true;
    }

    public void MoveCamToPos(Vector2 _destination)
    {
        currentMode = CameraMode.StaticCamera;
        _movePos = _destination;
    }

    public void ChangeMode(CameraMode mode)
    {
        currentMode = mode;
    }

    /// <summary>
    /// Unity stores enum fields as ints, so add new modes at the end.
    /// </summary>
    public enum CameraMode
    {
        SmoothFollowPlayer,
        FixedFollowPlayer,
        StaticCamera,
        MiddleToPlayer
    }
}
