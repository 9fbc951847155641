/*
 * Builds a dialogue window with one line per flag and checks its delayed opening, automatic
 * advance and closing, jumps made by ChangeLine, voice playback through the audio manager, and the
 * message logged when no DialogueInputs is present.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class DialogueTests : SceneTest
{
    /// <summary>
    /// Each flag sets autoContinue for one line. Line i gets sprite "Face i", name "Name i", text
    /// "Line i" and length 1, and the window is set to open half a second after start.
    /// </summary>
    internal static DialogueController Dialogue(params bool[] autoContinue)
    {
        var inputs = Add<DialogueInputs>("Dialogue");
        inputs.characterImage = inputs.gameObject.AddComponent<Image>();
        inputs.characterNameBox = Add<TextMeshProUGUI>("Name");
        inputs.characterDialogueBox = Add<TextMeshProUGUI>("Text");
        var dialogue = inputs.gameObject.AddComponent<DialogueController>();
        dialogue.dialogueLines = autoContinue.Select((auto, i) => new DialogueLine
        {
            characterSprite = new Sprite("Face " + i), characterName = "Name " + i, dialogueText = "Line " + i,
            autoContinue = auto, lengh = 1
        }).ToArray();
        return Set(dialogue, "dialogueWindowAnimator", Add<Animator>("Window"), "autostart", true, "startDelay", 0.5f);
    }

    /// <summary>
    /// Reads isOpen from the window animator, the only Animator that Dialogue adds.
    /// </summary>
    private static bool IsOpen() => Object.FindObjectOfType<Animator>().GetBool("isOpen");

    private static string Text() => Object.FindObjectOfType<DialogueInputs>().characterDialogueBox.text;

    [Fact]
    public void TheDialogueOpensAfterItsDelayAndAdvancesThenCloses()
    {
        Dialogue(true, false, true);
        Engine.Run(0.5f);
        Assert.False(IsOpen());
        Engine.Step();
        DialogueInputs inputs = Object.FindObjectOfType<DialogueInputs>();
        Assert.True(IsOpen());
        Assert.Equal(("Face 0", "Name 0", "Line 0"), (inputs.characterImage.sprite.name, inputs.characterNameBox.text, Text()));
        Engine.Run(1);
        Assert.Equal("Line 1", Text());
        Engine.Run(0.98f);
        Assert.True(IsOpen());
        Engine.Step();
        Assert.False(IsOpen());
    }

    [Fact]
    public void TheLastLineClosesAndChangeLineDropsWhatWasQueued()
    {
        DialogueController dialogue = Dialogue(true, true, true);
        Engine.Run(0.5f);
        dialogue.ChangeLine(2);
        Engine.Run(1);
        Assert.Equal("Line 2", Text());
        Assert.False(IsOpen());
    }

    [Fact]
    public void ALineWithAudioPlaysItThroughTheAudioManager()
    {
        DialogueController dialogue = Dialogue(false, false);
        dialogue.dialogueLines[1].useAudio = true;
        dialogue.dialogueLines[1].audioSource = "Voice";
        AudioManager audio = Audio("Voice");
        Engine.Run(0.5f);
        Assert.False(audio.IsPlaying("Voice"));
        dialogue.ChangeLine(1);
        Assert.True(audio.IsPlaying("Voice"));
    }

    [Fact]
    public void WithoutDialogueInputsItLogsSo()
    {
        var dialogue = Add<DialogueController>("Dialogue");
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Console.Out is swapped for a StringWriter for one step to capture the log, then put
        // back.
        Console.SetOut(log);
        Engine.Step();
        Console.SetOut(console);
        Assert.Contains("NO DIALOGUE INPUTS OBJECT ATTACHED TO DIALOGUE CONTROLLER", log.ToString());
    }
}
