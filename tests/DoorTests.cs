/*
 * Checks that a door linked to a trigger slides to its open position and takes its unlocked sprite
 * while the ship is inside, returns when the ship leaves, and stays shut while locked.
 */
using UnityEngine;
using Xunit;

public class DoorTests : SceneTest
{
    private static DoorController Door(bool unlocked)
    {
        var door = Add<DoorController>("Door");
        door.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("Locked");
        door.unlockedSprite = new Sprite("Unlocked");
        door.isUnlocked = unlocked;
        door.openPosition = new Vector2(0, 3);
        door.moveSpeed = 5;
        // The trigger circle sits at x = 5, where Ship(5) places the ship.
        var trigger = Add<DoorTrigger>("Trigger", 5);
        trigger.targetDoor = door;
        trigger.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        return door;
    }

    [Fact]
    public void AnUnlockedDoorOpensWhileTheShipIsInItsTriggerAndClosesAfter()
    {
        DoorController door = Door(true);
        GameObject ship = Ship(5);
        // 3 units at speed 5 takes 0.6 seconds, so 2 seconds is ample.
        Engine.Run(2);
        Near(new Vector2(0, 3), door.transform.position);
        Assert.Equal("Unlocked", door.GetComponent<SpriteRenderer>().sprite.name);
        ship.transform.position = new Vector3(20, 0);
        Engine.Run(2);
        Near(Vector2.zero, door.transform.position);
    }

    [Fact]
    public void ALockedDoorStaysShutWithTheShipInItsTrigger()
    {
        DoorController door = Door(false);
        Ship(5);
        Engine.Run(1);
        Near(Vector2.zero, door.transform.position);
        Assert.Equal("Locked", door.GetComponent<SpriteRenderer>().sprite.name);
    }
}
