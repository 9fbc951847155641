/*
 * Drives the camera controller, its trigger zones, the follow script and a rotating object, then
 * compares positions and orthographic sizes after set runs. Controller and Zone build the parts,
 * and each test places the ship and runs frames.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    /// <summary>
    /// moveSmoothing and zoomSmoothing are private, so Set writes them by reflection on the main
    /// camera's new controller.
    /// </summary>
    private static CameraController Controller(float moveSmoothing, float zoomSmoothing)
    {
        var controller = MainCamera().gameObject.AddComponent<CameraController>();
        return Set(controller, "moveSmoothing", moveSmoothing, "zoomSmoothing", zoomSmoothing);
    }

    /// <summary>
    /// A trigger circle at x that switches to FixedFollowPlayer with zoom 8.
    /// </summary>
    private static CameraChangeTrigger Zone(float x)
    {
        var zone = Add<CameraChangeTrigger>("Zone", x);
        var area = zone.gameObject.AddComponent<CircleCollider2D>();
        area.isTrigger = true;
        zone.targetMode = CameraController.CameraMode.FixedFollowPlayer;
        zone.targetZoom = 8;
        return zone;
    }

    [Fact]
    public void EachModeMovesTheCameraItsWayAndTheZoomEases()
    {
        Ship(10);
        CameraController controller = Controller(0.25f, 0.5f);
        Engine.Step();
        // Moving 0.25 of the way from 0 to the ship's 10 gives 2.5, and z stays at -10.
        Near(new Vector3(2.5f, 0, -10), controller.transform.position);

        controller.ChangeMode(CameraController.CameraMode.MiddleToPlayer);
        Engine.Step();
        // The expected 6.25 is halfway between 2.5 and the ship's 10.
        Near(new Vector3(6.25f, 0, -10), controller.transform.position);

        controller.ChangeMode(CameraController.CameraMode.FixedFollowPlayer);
        controller.ZoomCamera(9);
        Engine.Step();
        Near(new Vector3(10, 0, -10), controller.transform.position);
        // The zoom eases from 5 toward 9 by half the gap, 5 + 0.5 * 4 = 7, checked to three
        // places.
        Assert.Equal(7, controller.GetComponent<Camera>().orthographicSize, 3);

        controller.MoveCamToPos(new Vector2(10, 4));
        Engine.Step();
        // Moving 0.25 of the way toward (10, 4) leaves x at 10 and lifts y from 0 to 1.
        Near(new Vector3(10, 1, -10), controller.transform.position);
    }

    [Fact]
    public void AZoneChangesTheCameraOnlyWhileTheShipIsInside()
    {
        GameObject ship = Ship(20);
        CameraController controller = Controller(0, 1);
        Zone(5);
        // The rock sits in the zone but is not the ship, so the camera must stay at the origin and
        // at size 5.
        Add<Rigidbody2D>("Rock", 5).gameObject.AddComponent<CircleCollider2D>();
        Engine.Run(0.1f);
        Near(new Vector3(0, 0, -10), controller.transform.position);
        Assert.Equal(5, controller.GetComponent<Camera>().orthographicSize);

        ship.transform.position = new Vector3(5, 0);
        Engine.Step();
        Near(new Vector3(5, 0, -10), controller.transform.position);
        Assert.Equal(8, controller.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void AZoneWithChangePositionMovesTheCameraToItsTarget()
    {
        Ship(5);
        CameraController controller = Controller(1, 1);
        CameraChangeTrigger zone = Zone(5);
        zone.changePosition = true;
        zone.targetPos = new Vector2(0, 8);
        Engine.Run(0.1f);
        // With moveSmoothing 1 the camera lands on the zone's target (0, 8) and keeps z at -10.
        Near(new Vector3(0, 8, -10), controller.transform.position);
    }

    [Fact]
    public void FollowPlayerSitsOnThePlayerAndTheKeysSetTheSize()
    {
        Camera camera = MainCamera();
        var follow = camera.gameObject.AddComponent<FollowPlayer>();
        follow.player = new GameObject("Player").transform;
        follow.player.position = new Vector3(3, 4);
        // Each key sets its own size: X gives 10, Z gives 5 and C gives 7.
        foreach ((KeyCode key, float size) in new[] { (KeyCode.X, 10f), (KeyCode.Z, 5f), (KeyCode.C, 7f) })
        {
            Input.Press(key);
            Engine.Run(0.04f);
            Input.Release(key);
            Assert.Equal(size, camera.orthographicSize);
        }

        Near(new Vector3(3, 4, -10), camera.transform.position);
    }

    [Fact]
    public void ConstantRotationTurnsByForceDegreesASecond()
    {
        Set(Add<ConstantRotation>("Spinner"), "force", 90f);
        Engine.Run(1);
        // 90 degrees a second for one second, with precision 1 to allow for frame timing.
        Assert.Equal(90, Object.FindObjectOfType<ConstantRotation>().transform.rotation.eulerAngles.z, 1);
    }
}
