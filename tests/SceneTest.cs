using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and builds its objects as a scene would.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    protected static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y);
        return obj.AddComponent<T>();
    }

    /// <summary>
    /// Sets fields by name and value pairs, private [SerializeField] ones too, as the Inspector would.
    /// </summary>
    protected static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, pairs[i + 1]);
        }

        return target;
    }

    protected static AudioManager Audio(params string[] names)
    {
        var audio = Add<AudioManager>("Audio");
        audio.sounds = names.Append("Theme").Select(name => new AudioFile { clipName = name, clip = new AudioClip(name) }).ToArray();
        return audio;
    }

    protected static Camera MainCamera()
    {
        var camera = Add<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
        Assert.Equal(expected.z, actual.z, 2);
    }

    /// <summary>
    /// The ship: what the scripts search for, with a body and a collider.
    /// </summary>
    protected static GameObject Ship(float x = 0, float y = 0)
    {
        GameObject ship = Add<PlayerShipIdentity>("Ship", x, y).gameObject;
        ship.AddComponent<Rigidbody2D>().gravityScale = 0;
        ship.AddComponent<CircleCollider2D>();
        return ship;
    }
}
