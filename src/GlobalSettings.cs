/*
 * Keeps one static audio on/off flag readable from any script.
 */
using UnityEngine;

public static class GlobalSettings
{
   public static bool useAudio;
}
