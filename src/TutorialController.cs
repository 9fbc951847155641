/*
 * Runs the tutorial as a sequence of parts chosen through ChangeTutorialPart, which
 * TutorialTrigger volumes call. Each part locks or unlocks doors, jumps the DialogueController on
 * this object to a line index, or turns player shooting or input on or off. The last part leaves
 * for "Cutscene2" after one second. LateUpdate ends the shooting part once targetsToDestroy
 * reaches zero.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    [Header("This script needs a DialogueController! ")] [SerializeField]
    private DoorController firstDoor;

    [SerializeField] private DoorController secondDoor;
    [SerializeField] private DoorController thirdDoor;

    public enum TutorialTriggerenum
    {
        CloseFirstDoor,
        CloseSecondDoor,
        BeginMovementTutorial,
        BeginShootingTutorial,
        EndShootingTutorial,
        CloseFourthDoor,
        EndStory
    }

    public float targetsToDestroy;

    private TutorialTriggerenum _currentTutorialPart;

    private void LateUpdate()
    {
        // The part changes to EndShootingTutorial here, so this check fires only once.
        if (_currentTutorialPart == TutorialTriggerenum.BeginShootingTutorial)
        {
            if (targetsToDestroy <= 0)
            {
                ChangeTutorialPart(TutorialTriggerenum.EndShootingTutorial);
            }
        }
    }

    public void ChangeTutorialPart(TutorialTriggerenum _triggerEnum)
    {
        _currentTutorialPart = _triggerEnum;
        // EndStory has no case, so it is only stored.
        switch (_currentTutorialPart)
        {
            case TutorialTriggerenum.CloseFirstDoor:
                Debug.Log("CloseFirstDoor trigger passed");
                // Locking sends DoorController back to its closed position and locked sprite,
                // whatever isOpen says.
                firstDoor.isUnlocked = false;
                break;

            case TutorialTriggerenum.BeginMovementTutorial:
                Debug.Log("Movement tutorial trigger passed");
                // Line indices refer to dialogueLines of the DialogueController on this
                // GameObject.
                GetComponent<DialogueController>().ChangeLine(3);
                break;

            case TutorialTriggerenum.CloseSecondDoor:
                Debug.Log("Second door trigger passed");
                secondDoor.isUnlocked = false;
                break;

            case TutorialTriggerenum.BeginShootingTutorial:
                Debug.Log("Shooting tutorial trigger passed");
                GetComponent<DialogueController>().ChangeLine(5);
                FindObjectOfType<PlayerShooting>().canShoot = true;
                thirdDoor.isUnlocked = false;
                break;

            case TutorialTriggerenum.EndShootingTutorial:
                Debug.Log("Shooting tutorial ended");

                thirdDoor.isUnlocked = true;
                GetComponent<DialogueController>().ChangeLine(7);
                break;

            case TutorialTriggerenum.CloseFourthDoor:

                Debug.Log("Fourth door closed.");
                thirdDoor.isUnlocked = false;

                GameObject player = FindObjectOfType<PlayerShipIdentity>().gameObject;
                var pShooting = player.GetComponent<PlayerShooting>();
                var pInput = player.GetComponent<PlayerMovementInput>();
                
                pShooting.canShoot = false;
                // Turning off recieveInput leaves the last axes and direction in
                // PlayerMovementInput in place.
                pInput.recieveInput = false;
                player.GetComponent<Rigidbody2D>().angularDrag = 0f;

                FindObjectOfType<AudioManager>().StopAll();
                // This Invoke belongs to this component, so the CancelInvoke in
                // DialogueController.ChangeLine does not cancel it.
                Invoke("ExitTutorial", 1f);
                break;
        }
    }

    private void ExitTutorial()
    {
        FindObjectOfType<SceneTransitionController>().TransitionToLevel("Cutscene2");
    }
}
