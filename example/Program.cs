using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part, as a scene would: builds the tutorial level from the real components,
/// then plays it with scripted input until the tutorial leaves for "Cutscene2".
/// </summary>
public static class Program
{
    private static GameObject _ship;
    private static TutorialController _tutorial;
    private static DoorController[] _doors;
    private static HealthController[] _targets;
    private static CameraController _camera;
    private static Animator _window;
    private static Animator _pauseMenu;
    private static TextMeshProUGUI _text;
    private static bool _done;

    public static void Main()
    {
        Console.SetOut(new DropRepeats(Console.Out));
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene("Tutorial");
        Engine.Step();

        Wait(1.5f, "the dialogue opens");
        foreach (string state in new[] { "opened", "closed" })
        {
            Input.Press(KeyCode.Escape);
            Engine.Step();
            Input.Release(KeyCode.Escape);
            Wait(0.1f, $"Escape pressed, pause menu {state}");
        }

        Fly(4, "at the first door");
        Fly(8, "past the first door");
        Fly(14, "past the second door");
        Fly(22, "at the shooting range");
        Input.Release(KeyCode.W);
        Input.Press(KeyCode.S);
        Until(() => _ship.GetComponent<Rigidbody2D>().velocity.x < 0.1f, null);
        Input.Release(KeyCode.S);
        Input.Press(KeyCode.Mouse0);
        foreach (HealthController target in _targets)
        {
            Until(() => target == null, target.transform.position);
            Show("a target broken");
        }

        Input.Release(KeyCode.Mouse0);
        Wait(0.5f, "the shooting tutorial ended");
        Fly(33, "past the third door");
        Input.Release(KeyCode.W);
        Until(() => _done, null);
    }

    private static void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene)
    {
        Console.WriteLine($"== scene \"{scene.name}\" loaded");
        if (scene.name == "Tutorial")
        {
            BuildTutorial();
        }
        else if (scene.name == "Loading Screen")
        {
            new GameObject("Loader").AddComponent<LoadingSceneTrigger>();
        }
        else
        {
            Console.WriteLine($"\"{scene.name}\" has no scripts here; the example ends.");
            _done = true;
        }
    }

    private static void BuildTutorial()
    {
        var camera = Add<Camera>("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        _camera = Set(camera.gameObject.AddComponent<CameraController>(), "moveSmoothing", 0.1f, "zoomSmoothing", 0.1f, "zoom", 5f);
        var audio = Add<AudioManager>("Audio", 0, 0);
        audio.sounds = new[] { "Theme", "Move", "Shoot", "Explosion", "Voice" }
            .Select(name => new AudioFile { clipName = name, clip = new AudioClip(name), isLooping = name == "Theme" }).ToArray();
        Set(audio, "themePlayDelay", 0.5f);

        Set(Add<ConstantRotation>("Spinner", 15, 5), "force", 90f);
        var enemy = Add<EnemyMovement>("Enemy", 10, -40);
        enemy.maxSpeed = 1;
        enemy.accel = 2;
        enemy.gameObject.AddComponent<EnemyIdentity>().attackType = EnemyIdentity.AttackTypes.Ram;
        enemy.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;

        GameObject explosion = Engine.Prefab("Explosion");
        var blast = explosion.AddComponent<ExplosionScript>();
        blast.lifeTime = 0.5f;
        blast.explosionSound = "Explosion";
        blast.useAudio = true;
        GameObject projectile = Engine.Prefab("Projectile");
        projectile.AddComponent<Rigidbody2D>();
        projectile.AddComponent<CircleCollider2D>().radius = 0.2f;
        projectile.AddComponent<ProjectileIdentity>();
        projectile.AddComponent<ProjectileExplosionHandler>().explosionObject = explosion;
        projectile.AddComponent<DealDamageOnCollision>().damageAmount = 1;

        _ship = Add<PlayerShipIdentity>("Ship", 0, 0).gameObject;
        _ship.AddComponent<Rigidbody2D>().gravityScale = 0;
        _ship.AddComponent<CircleCollider2D>();
        _ship.AddComponent<PlayerMovementInput>().recieveInput = true;
        var movement = _ship.AddComponent<PlayerMovement>();
        movement.maxSpeed = 5;
        movement.acceleration = 10;
        var gun = new GameObject("Gun").transform;
        gun.parent = _ship.transform;
        gun.localPosition = new Vector3(0, 1);
        var shooting = _ship.AddComponent<PlayerShooting>();
        Set(shooting, "shootPos", gun, "projectile", projectile, "projectileInitialForce", 15f);
        shooting.firingInterval = 0.25f;
        var shipAudio = _ship.AddComponent<PlayerAudioManager>();
        shipAudio.moveSound = "Move";
        shipAudio.shootSound = "Shoot";
        shooting.eOnShot = new UnityEvent();
        shooting.eOnShot.AddListener(shipAudio.OnShot);

        _window = Add<Animator>("Dialogue Window", 0, 0);
        var inputs = Add<DialogueInputs>("Tutorial", 0, 0);
        inputs.characterImage = Add<Image>("Portrait", 0, 0);
        inputs.characterNameBox = Add<TextMeshProUGUI>("Name", 0, 0);
        inputs.characterDialogueBox = _text = Add<TextMeshProUGUI>("Text", 0, 0);
        var dialogue = inputs.gameObject.AddComponent<DialogueController>();
        string[] texts =
        {
            "Welcome aboard, pilot.", "Fly toward the mouse.", "Open the door ahead.", "W and S thrust, A and D strafe.",
            "Keep going.", "Shoot the targets!", "Hold the fire key.", "Well done.", "Fly on to the exit."
        };
        dialogue.dialogueLines = texts.Select((text, i) => new DialogueLine
        {
            characterSprite = new Sprite("Captain"), characterName = "Captain", dialogueText = text,
            autoContinue = i % 3 != 2, lengh = 1.5f, useAudio = i == 5, audioSource = "Voice"
        }).ToArray();
        Set(dialogue, "dialogueWindowAnimator", _window, "autostart", true, "startDelay", 0.5f);
        _tutorial = inputs.gameObject.AddComponent<TutorialController>();
        _tutorial.targetsToDestroy = 2;

        _doors = new[] { 4, 10, 28 }.Select(x =>
        {
            var door = Add<DoorController>("Door", x, 0);
            door.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("Door locked");
            door.unlockedSprite = new Sprite("Door unlocked");
            door.isUnlocked = true;
            door.openPosition = new Vector2(x, 2.5f);
            door.moveSpeed = 5;
            Trigger<DoorTrigger>(x - 1, 2).targetDoor = door;
            return door;
        }).ToArray();
        Set(_tutorial, "firstDoor", _doors[0], "secondDoor", _doors[1], "thirdDoor", _doors[2]);
        var parts = new[] { (7, TutorialController.TutorialTriggerenum.CloseFirstDoor),
            (13, TutorialController.TutorialTriggerenum.CloseSecondDoor),
            (17, TutorialController.TutorialTriggerenum.BeginMovementTutorial),
            (21, TutorialController.TutorialTriggerenum.BeginShootingTutorial),
            (32, TutorialController.TutorialTriggerenum.CloseFourthDoor) };
        foreach ((int x, TutorialController.TutorialTriggerenum part) in parts)
        {
            Trigger<TutorialTrigger>(x, 1).targetTrigger = part;
        }

        var zone = Trigger<CameraChangeTrigger>(19, 1);
        zone.targetMode = CameraController.CameraMode.MiddleToPlayer;
        zone.targetZoom = 7;

        _targets = new[] { 3f, -3f }.Select(y =>
        {
            var target = Add<HealthController>("Target", 25, y);
            Set(target, "inititalHealth", 2, "objectType", HealthController.ObjectType.TutorialTarget);
            target.gameObject.AddComponent<CircleCollider2D>();
            target.gameObject.AddComponent<SpriteRenderer>();
            target.gameObject.AddComponent<DamageFlashScript>();
            return target;
        }).ToArray();

        _pauseMenu = Add<Animator>("Pause Menu", 0, 0);
        Set(Add<PauseMenuManager>("Pause", 0, 0), "pauseKeyCodes", new[] { KeyCode.Escape }).pauseMenu = _pauseMenu.gameObject;
        Add<SceneTransitionController>("Transition", 0, 0).transitionAnimator = Add<Animator>("Fade", 0, 0);
        Add<LoadingSceneManager>("Loading", 0, 0);
    }

    private static T Add<T>(string name, float x, float y) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        return obj.AddComponent<T>();
    }

    private static T Trigger<T>(float x, float radius) where T : Component, new()
    {
        var component = Add<T>(typeof(T).Name, x, 0);
        var area = component.gameObject.AddComponent<CircleCollider2D>();
        area.radius = radius;
        area.isTrigger = true;
        return component;
    }

    /// <summary>
    /// Sets fields by name and value pairs, private [SerializeField] ones too, as the Inspector would.
    /// </summary>
    private static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, pairs[i + 1]);
        }

        return target;
    }

    private static void Fly(float x, string step)
    {
        Input.Press(KeyCode.W);
        Until(() => _ship.transform.position.x >= x, new Vector2(x + 5, 0));
        Show(step);
    }

    private static void Wait(float seconds, string step)
    {
        Engine.Run(seconds);
        Show(step);
    }

    /// <summary>
    /// Runs frames, the mouse on aim where given, until the condition holds.
    /// </summary>
    private static void Until(Func<bool> condition, Vector2? aim)
    {
        for (int frame = 0; !condition(); frame++)
        {
            if (frame > 3000)
            {
                throw new TimeoutException("The level did not get on.");
            }

            if (aim.HasValue && Camera.main)
            {
                Input.mousePosition = Camera.main.WorldToScreenPoint(aim.Value);
            }

            Engine.Step();
        }
    }

    /// <summary>
    /// Prints what a person would see on screen, read from the objects.
    /// </summary>
    private static void Show(string step)
    {
        Transform camera = _camera.transform;
        object mode = typeof(CameraController).GetField("currentMode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_camera);
        var sounds = UnityEngine.Object.FindObjectOfType<AudioManager>().sounds.Where(s => s.source.isPlaying);
        Console.WriteLine($"== {step} (t = {Time.time:0.00} s, scene \"{SceneManager.GetActiveScene().name}\")");
        Console.WriteLine($"   dialogue: {(_window.GetBool("isOpen") ? $"\"{_text.text}\"" : "closed")}; ship at {_ship.transform.position}");
        Console.WriteLine("   doors: " + string.Join(", ", _doors.Select(d => $"{(Vector2)d.transform.position} {(d.isUnlocked ? "unlocked" : "locked")}")));
        Console.WriteLine($"   camera: {mode} at {camera.position}, zoom {Camera.main.orthographicSize:0.00}");
        Console.WriteLine($"   targets left: {_tutorial.targetsToDestroy}; sounds playing: {string.Join(" ", sounds.Select(s => s.clipName))}; " +
                          $"pause menu {(_pauseMenu.GetBool("isOpen") ? "open" : "closed")}");
    }

    /// <summary>
    /// Drops a log line that repeats the one before, as the ship's sound checks log every step.
    /// </summary>
    private class DropRepeats : TextWriter
    {
        private readonly TextWriter _out;
        private string _last;

        public DropRepeats(TextWriter output)
        {
            _out = output;
        }

        public override Encoding Encoding => _out.Encoding;

        public override void WriteLine(string value)
        {
            if (value != _last)
            {
                _out.WriteLine(value);
            }

            _last = value;
        }
    }
}
