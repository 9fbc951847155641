/*
 * Builds a tutorial on an eight-line dialogue with three unlocked doors, a camera and an
 * input-driven ship. It then checks what trigger entries and tutorial parts do to the doors,
 * dialogue text, shooting, input, music and scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : SceneTest
{
    private readonly DoorController[] _doors;
    private readonly TutorialController _tutorial;
    private readonly GameObject _ship;

    /// <summary>
    /// Runs before each test. Every line has autoContinue false, and the doors fill the private
    /// firstDoor, secondDoor and thirdDoor fields.
    /// </summary>
    public TutorialTests()
    {
        _doors = Enumerable.Range(0, 3).Select(i =>
        {
            var door = Add<DoorController>("Door");
            door.gameObject.AddComponent<SpriteRenderer>();
            door.isUnlocked = true;
            return door;
        }).ToArray();
        _tutorial = DialogueTests.Dialogue(new bool[8]).gameObject.AddComponent<TutorialController>();
        Set(_tutorial, "firstDoor", _doors[0], "secondDoor", _doors[1], "thirdDoor", _doors[2]);
        MainCamera();
        _ship = Ship(20);
        _ship.AddComponent<PlayerMovementInput>().recieveInput = true;
        _ship.AddComponent<PlayerShooting>();
    }

    private static string Text() => Object.FindObjectOfType<DialogueInputs>().characterDialogueBox.text;

    [Fact]
    public void TheShipsFirstEntryMovesTheTutorialAndLaterOnesAreIgnored()
    {
        var trigger = Add<TutorialTrigger>("Trigger", 5);
        trigger.targetTrigger = TutorialController.TutorialTriggerenum.CloseFirstDoor;
        trigger.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        // A rock inside the trigger must not move the tutorial, because only the ship counts.
        Add<Rigidbody2D>("Rock", 5).gameObject.AddComponent<CircleCollider2D>();
        Engine.Step();
        Assert.True(_doors[0].isUnlocked);
        _ship.transform.position = new Vector3(5, 0);
        Engine.Step();
        Assert.False(_doors[0].isUnlocked);

        // The door is unlocked again and the ship leaves and returns, and this second entry must
        // leave the door unlocked.
        _doors[0].isUnlocked = true;
        _ship.transform.position = new Vector3(20, 0);
        Engine.Step();
        _ship.transform.position = new Vector3(5, 0);
        Engine.Step();
        Assert.True(_doors[0].isUnlocked);
    }

    [Fact]
    public void ThePartsLockTheDoorsShowTheirLinesAndTheTargetsEndTheShootingPart()
    {
        _tutorial.targetsToDestroy = 1;
        Engine.Step();
        _tutorial.ChangeTutorialPart(TutorialController.TutorialTriggerenum.CloseSecondDoor);
        Assert.False(_doors[1].isUnlocked);
        _tutorial.ChangeTutorialPart(TutorialController.TutorialTriggerenum.BeginMovementTutorial);
        Assert.Equal("Line 3", Text());

        _tutorial.ChangeTutorialPart(TutorialController.TutorialTriggerenum.BeginShootingTutorial);
        // The shooting part's line shows only after a step.
        Engine.Step();
        Assert.Equal("Line 5", Text());
        Assert.True(_ship.GetComponent<PlayerShooting>().canShoot);
        Assert.False(_doors[2].isUnlocked);
        _tutorial.targetsToDestroy = 0;
        Engine.Step();
        Assert.True(_doors[2].isUnlocked);
        Assert.Equal("Line 7", Text());
    }

    [Fact]
    public void TheFourthDoorStopsTheShipAndLeavesForCutscene2()
    {
        // Audio() holds only Theme, which the last part must stop.
        AudioManager audio = Audio();
        Add<SceneTransitionController>("Transition").transitionAnimator = Add<Animator>("Fade");
        _ship.GetComponent<PlayerShooting>().canShoot = true;
        Engine.Step();
        audio.Play("Theme");
        _tutorial.ChangeTutorialPart(TutorialController.TutorialTriggerenum.CloseFourthDoor);
        // CloseFourthDoor locks the door in the thirdDoor field and turns off shooting and input.
        Assert.False(_doors[2].isUnlocked || _ship.GetComponent<PlayerShooting>().canShoot);
        Assert.False(_ship.GetComponent<PlayerMovementInput>().recieveInput || audio.IsPlaying("Theme"));
        // With no LoadingSceneManager, Cutscene2 loads straight after the fade. At 1.28 seconds it
        // has not loaded yet, and the next 0.04 seconds brings it in.
        Engine.Run(1.28f);
        Assert.Null(SceneManager.GetActiveScene().name);
        Engine.Run(0.04f);
        Assert.Equal("Cutscene2", SceneManager.GetActiveScene().name);
    }
}
