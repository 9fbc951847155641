/*
 * Sends its targetTrigger to the scene's TutorialController the first time the player ship enters,
 * and ignores later entries.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    private TutorialController _controller;
    private bool _hasBeenTriggered;
    public TutorialController.TutorialTriggerenum targetTrigger;

    private void Start()
    {
        _hasBeenTriggered = false;
        _controller = FindObjectOfType<TutorialController>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.GetComponent<PlayerShipIdentity>() && !_hasBeenTriggered)
        {
            // Nothing here resets this flag, so each trigger fires once.
            _hasBeenTriggered = true;
            _controller.ChangeTutorialPart(targetTrigger);
        }
    }
}
