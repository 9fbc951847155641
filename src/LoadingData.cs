/*
 * Holds a scene name in a static field, so it survives scene loads.
 */
using UnityEngine;

public static class LoadingData
{
    public static string sceneToLoad;
}
