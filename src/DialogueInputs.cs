/*
 * Holds the UI image and the two text boxes that DialogueController fills for each line.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueInputs : MonoBehaviour
{
    public Image characterImage;
    public TextMeshProUGUI characterNameBox;
    public TextMeshProUGUI characterDialogueBox;
}
