using TMPro;
using UnityEngine;

public class DialogueController : MonoBehaviour
{
    public DialogueLine[] dialogueLines;
    [SerializeField] private Animator dialogueWindowAnimator;
    private static readonly int IsOpen = Animator.StringToHash("isOpen");
    [Space] [SerializeField] private bool autostart;

    [SerializeField] private float startDelay;

    private DialogueInputs _inputs;

    private int _currentDialogueIndex;

    private bool isDialoguePlaying;

    private void Start()
    {
        _currentDialogueIndex = 0;

        // Without a DialogueInputs on this object, _inputs stays null, and UpdateDialogueWindow
        // reads it for every line.
        if (GetComponent<DialogueInputs>())
        {
            _inputs = GetComponent<DialogueInputs>();
        }
        else
        {
            Debug.Log("NO DIALOGUE INPUTS OBJECT ATTACHED TO DIALOGUE CONTROLLER");
        }

        if (autostart)
        {
            Invoke("StartDialogue", startDelay);
        }
    }

    private void UpdateDialogueWindow()
    {
        var image = dialogueLines[_currentDialogueIndex].characterSprite;
        var name = dialogueLines[_currentDialogueIndex].characterName;
        var text = dialogueLines[_currentDialogueIndex].dialogueText;

        _inputs.characterImage.sprite = image;
        _inputs.characterNameBox.text = name;
        _inputs.characterDialogueBox.text = text;

        // audioSource names an entry of the scene's AudioManager.
        if (dialogueLines[_currentDialogueIndex].useAudio)
        {
            FindObjectOfType<AudioManager>().Play(dialogueLines[_currentDialogueIndex].audioSource);
        }
    }

    public void StartDialogue()
    {
        isDialoguePlaying = true;
        dialogueWindowAnimator.SetBool(IsOpen, true);
        Debug.Log("starting dialogue");
        ChangeLine(0);
    }

    public void ChangeLine(int _line)
    {
        // Cancels every pending Invoke on this component, so a jump from outside replaces a
        // scheduled next line or close instead of running alongside it.
        CancelInvoke();
        if (!isDialoguePlaying)
        {
            dialogueWindowAnimator.SetBool(IsOpen, true);
        }

        Debug.Log($"Changing dialogue line to {_line}");
        _currentDialogueIndex = _line;
        UpdateDialogueWindow();

        //What happens when line changes:

        //checking if is the last line
        if (_currentDialogueIndex < dialogueLines.Length - 1) //checks if player has said every line
        {
            //check if last line to current line is connected with auto continue
            if (dialogueLines[_currentDialogueIndex].autoContinue)
            {
                Debug.Log($"invoking change dialogue in {dialogueLines[_currentDialogueIndex].lengh}");
                Invoke("NextLine", dialogueLines[_currentDialogueIndex].lengh);
                // The index goes up after scheduling, so NextLine, which passes the stored index,
                // lands on the following line.
                _currentDialogueIndex++;
            }

            else
            {
                Debug.Log($"invoking ending dialogue in {dialogueLines[_currentDialogueIndex].lengh}");
                Invoke("OnDialogueEnd", dialogueLines[_currentDialogueIndex].lengh);
            }
        }
        else
        {
            Debug.Log($"All lines read. Invoking ending dialogue in {dialogueLines[_currentDialogueIndex].lengh}");
            Invoke("OnDialogueEnd", dialogueLines[_currentDialogueIndex].lengh);
        }
    }

    private void NextLine()
    {
        ChangeLine(_currentDialogueIndex);
    }

    private void OnDialogueEnd()
    {
        isDialoguePlaying = false;
        dialogueWindowAnimator.SetBool(IsOpen, false);
    }
}
