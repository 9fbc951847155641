// A plain stand-in for the Unity engine's scene manager and events, and for its UI, TextMeshPro and
// Visual Scripting packages: the members the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active;
        internal static AsyncOperation pending;

        /// <summary>
        /// Tells the host that a scene has loaded, so that it can build that scene's objects.
        /// </summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName) => new AsyncOperation(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation(sceneName);

        internal static void EndFrame()
        {
            if (pending != null)
            {
                AsyncOperation operation = pending;
                pending = null;
                Engine.Clear();
                _active = new Scene { name = operation.sceneName };
                operation.isDone = true;
                sceneLoaded?.Invoke(_active);
            }
        }

        internal static void Reset()
        {
            pending = null;
            _active = default;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}

namespace Unity.VisualScripting
{
    public static class UnityObjectUtility
    {
        public static bool IsUnityNull(this object obj) => obj == null || (obj is UnityEngine.Object o && o == null);
    }
}
