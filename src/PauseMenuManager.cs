/*
 * Toggles the pause menu's isOpen animator bool whenever a listed key is pressed.
 */
using UnityEngine;

public class PauseMenuManager : MonoBehaviour
{
    [SerializeField] private KeyCode[] pauseKeyCodes;
    public GameObject pauseMenu;
    private bool isOpen;

    private void LateUpdate()
    {
        foreach (KeyCode keyCode in pauseKeyCodes)
        {
            // Each key is checked separately, so two listed keys pressed in the same frame toggle
            // twice and cancel out.
            if (Input.GetKeyDown(keyCode))
            {
                SwitchState();
            }
        }
    }

    public void SwitchState()
    {
        isOpen = !isOpen;
        pauseMenu.GetComponent<Animator>().SetBool("isOpen", isOpen);
    }
}
