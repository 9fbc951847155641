using System;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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
    /// Sets a field, private [SerializeField] ones too, as the Inspector would.
    /// </summary>
    protected static T Set<T>(T target, string field, object value)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return target;
            }
        }

        throw new MissingFieldException(field);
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
