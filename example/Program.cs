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
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part, as a scene would: builds the tutorial level from the real components,
/// then plays it with scripted input until the tutorial leaves for "Cutscene2".
/// </summary>
public static class Program
{
    private static GameObject _ship;
    private static TutorialController _tutorial;
    private static DoorController[] _doors;
    private static CameraController _camera;
    private static Animator _window;
    private static Animator _pauseMenu;
    private static TextMeshProUGUI _text;
    private static bool _done;

    public static void Main()
    {
        Console.SetOut(new DropRepeats { output = Console.Out });
        SceneManager.sceneLoaded += OnSceneLoaded;
        SceneManager.LoadScene("Tutorial");
        Engine.Step();
        Wait(1.5f, "the dialogue opens");
        foreach (string state in new[] { "opens", "closes" })
        {
            Input.Press(KeyCode.Escape);
            Engine.Step();
            Input.Release(KeyCode.Escape);
            Wait(0.1f, "Escape pressed: the pause menu " + state);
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
        while (Object.FindObjectOfType<HealthController>() is HealthController target)
        {
            Until(() => target == null, target.transform.position);
            Show("a target broken");
        }

        Input.Release(KeyCode.Mouse0);
        Wait(0.5f, "the shooting tutorial ended");
        Fly(33, "past the third door");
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
            Add<LoadingSceneTrigger>("Loader", 0);
        }
        else
        {
            Console.WriteLine("It has no scripts here: the example ends.");
            _done = true;
        }
    }

    private static void BuildTutorial()
    {
        var camera = Add<Camera>("Main Camera", 0);
        camera.transform.position = new Vector3(0, 0, -10);
        _camera = Set(camera.gameObject.AddComponent<CameraController>(), "moveSmoothing", 0.1f, "zoomSmoothing", 0.1f, "zoom", 5f);
        var audio = Add<AudioManager>("Audio", 0);
        audio.sounds = new[] { "Theme", "Move", "Shoot", "Explosion", "Voice" }
            .Select(name => new AudioFile { clipName = name, clip = new AudioClip(name), isLooping = name == "Theme" }).ToArray();
        Set(audio, "themePlayDelay", 0.5f);
        Set(Add<ConstantRotation>("Spinner", 15, 5), "force", 90f);
        GameObject enemy = Set(Add<EnemyMovement>("Enemy", 10, -40), "maxSpeed", 1f, "accel", 2f).gameObject;
        enemy.AddComponent<EnemyIdentity>().attackType = EnemyIdentity.AttackTypes.Ram;
        enemy.AddComponent<Rigidbody2D>().gravityScale = 0;

        GameObject explosion = Engine.Prefab("Explosion");
        Set(explosion.AddComponent<ExplosionScript>(), "lifeTime", 0.5f, "explosionSound", "Explosion", "useAudio", true);
        GameObject projectile = Engine.Prefab("Projectile");
        projectile.AddComponent<Rigidbody2D>();
        projectile.AddComponent<CircleCollider2D>().radius = 0.2f;
        projectile.AddComponent<ProjectileIdentity>();
        projectile.AddComponent<ProjectileExplosionHandler>().explosionObject = explosion;
        projectile.AddComponent<DealDamageOnCollision>().damageAmount = 1;

        _ship = Add<PlayerShipIdentity>("Ship", 0).gameObject;
        _ship.AddComponent<Rigidbody2D>().gravityScale = 0;
        _ship.AddComponent<CircleCollider2D>();
        _ship.AddComponent<PlayerMovementInput>().recieveInput = true;
        Set(_ship.AddComponent<PlayerMovement>(), "maxSpeed", 5f, "acceleration", 10f);
        var gun = new GameObject("Gun").transform;
        gun.parent = _ship.transform;
        gun.localPosition = new Vector3(0, 1);
        var shooting = Set(_ship.AddComponent<PlayerShooting>(), "shootPos", gun, "projectile", projectile,
            "projectileInitialForce", 15f, "firingInterval", 0.25f, "eOnShot", new UnityEvent());
        var shipAudio = Set(_ship.AddComponent<PlayerAudioManager>(), "moveSound", "Move", "shootSound", "Shoot");
        shooting.eOnShot.AddListener(shipAudio.OnShot);

        _window = Add<Animator>("Dialogue Window", 0);
        var inputs = Add<DialogueInputs>("Tutorial", 0);
        inputs.characterImage = Add<Image>("Portrait", 0);
        inputs.characterNameBox = Add<TextMeshProUGUI>("Name", 0);
        inputs.characterDialogueBox = _text = Add<TextMeshProUGUI>("Text", 0);
        var dialogue = inputs.gameObject.AddComponent<DialogueController>();
        dialogue.dialogueLines = new[]
        {
            "Welcome aboard, pilot.", "Your ship flies toward the mouse.", "Fly through the door.", "W and S thrust, A and D strafe.",
            "Keep going.", "Shoot the targets!", "Hold the fire key.", "Well done.", "On to the exit."
        }.Select((text, i) => new DialogueLine
        {
            characterSprite = new Sprite("Captain"), characterName = "Captain", dialogueText = text,
            autoContinue = i % 3 != 2, lengh = 1.5f, useAudio = i == 5, audioSource = "Voice"
        }).ToArray();
        Set(dialogue, "dialogueWindowAnimator", _window, "autostart", true, "startDelay", 0.5f);
        _tutorial = inputs.gameObject.AddComponent<TutorialController>();
        _tutorial.targetsToDestroy = 2;

        _doors = new[] { 4, 10, 28 }.Select(x =>
        {
            var door = Add<DoorController>("Door", x);
            door.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("Door locked");
            Set(door, "unlockedSprite", new Sprite("Door unlocked"), "isUnlocked", true, "openPosition", new Vector2(x, 2.5f), "moveSpeed", 5f);
            Trigger<DoorTrigger>(x - 1, 2).targetDoor = door;
            return door;
        }).ToArray();
        Set(_tutorial, "firstDoor", _doors[0], "secondDoor", _doors[1], "thirdDoor", _doors[2]);
        foreach ((int x, int part) in new[] { (7, 0), (13, 1), (17, 2), (21, 3), (32, 5) })
        {
            Trigger<TutorialTrigger>(x, 1).targetTrigger = (TutorialController.TutorialTriggerenum)part;
        }

        Set(Trigger<CameraChangeTrigger>(19, 1), "targetMode", CameraController.CameraMode.MiddleToPlayer, "targetZoom", 7f);
        foreach (float y in new[] { 3f, -3f })
        {
            var target = Add<HealthController>("Target", 25, y);
            Set(target, "inititalHealth", 2, "objectType", HealthController.ObjectType.TutorialTarget);
            target.gameObject.AddComponent<CircleCollider2D>();
            target.gameObject.AddComponent<SpriteRenderer>();
            target.gameObject.AddComponent<DamageFlashScript>();
        }

        _pauseMenu = Add<Animator>("Pause Menu", 0);
        Set(Add<PauseMenuManager>("Pause", 0), "pauseKeyCodes", new[] { KeyCode.Escape }, "pauseMenu", _pauseMenu.gameObject);
        Add<SceneTransitionController>("Transition", 0).transitionAnimator = Add<Animator>("Fade", 0);
        Add<LoadingSceneManager>("Loading", 0);
    }

    private static T Add<T>(string name, float x, float y = 0) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        return obj.AddComponent<T>();
    }

    private static T Trigger<T>(float x, float radius) where T : Component, new()
    {
        var component = Add<T>(typeof(T).Name, x);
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
            typeof(T).GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, pairs[i + 1]);
        }

        return target;
    }

    private static void Fly(float x, string step)
    {
        Input.Press(KeyCode.W);
        Until(() => _ship.transform.position.x >= x, new Vector2(x + 5, 0));
        Input.Release(KeyCode.W);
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

            if (aim.HasValue)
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
        object mode = typeof(CameraController).GetField("currentMode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_camera);
        var sounds = Object.FindObjectOfType<AudioManager>().sounds.Where(s => s.source.isPlaying).Select(s => s.clipName);
        Console.WriteLine($"== {step} (t = {Time.time:0.00} s, scene \"{SceneManager.GetActiveScene().name}\")");
        Console.WriteLine($"   dialogue: {(_window.GetBool("isOpen") ? $"\"{_text.text}\"" : "closed")}; ship at {_ship.transform.position}");
        Console.WriteLine("   doors: " + string.Join(", ", _doors.Select(d => $"{(Vector2)d.transform.position} {(d.isUnlocked ? "unlocked" : "locked")}")));
        Console.WriteLine($"   camera: {mode} at {_camera.transform.position}, zoom {Camera.main.orthographicSize:0.00}");
        Console.WriteLine($"   targets left: {_tutorial.targetsToDestroy}; sounds playing: {string.Join(" ", sounds)}; " +
                          $"pause menu {(_pauseMenu.GetBool("isOpen") ? "open" : "closed")}");
    }

    /// <summary>
    /// Drops a log line that repeats the one before, as the ship's sound check logs every step.
    /// </summary>
    private class DropRepeats : TextWriter
    {
        public TextWriter output;
        private string _last;

        public override Encoding Encoding => output.Encoding;

        public override void WriteLine(string value)
        {
            if (value != _last)
            {
                output.WriteLine(value);
            }

            _last = value;
        }
    }
}
