/*
 * One serializable dialogue entry: autoContinue chooses between the next line and closing, lengh
 * is the delay in seconds, and audioSource names an AudioManager sound.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

[Serializable]
public class DialogueLine
{
    [CanBeNull] public Sprite characterSprite;
    public string characterName;
    [Multiline] public string dialogueText;

    [Header("Time in seconds. Make 0 to not auto-redirect")]
    public bool autoContinue;

    public float lengh;

    //Audio
    public bool useAudio;
    [CanBeNull] public string audioSource;
}
