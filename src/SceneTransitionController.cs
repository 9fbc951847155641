/*
 * Plays the transition animation and waits 0.3 seconds. It then loads the target scene directly,
 * or through LoadingSceneManager's loading screen when one exists.
 */
using System.Collections;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionController : MonoBehaviour
{
    public Animator transitionAnimator;

    public void TransitionToLevel(string target)
    {
        StartCoroutine(LoadTransitionLevel(target));
    }

    private IEnumerator LoadTransitionLevel(string target)
    {
        transitionAnimator.SetTrigger("Start");

        yield return new WaitForSeconds(0.3f);
        // IsUnityNull also treats a destroyed Unity object as missing.
        if (FindObjectOfType<LoadingSceneManager>().IsUnityNull())
        {
            SceneManager.LoadScene(target);
        }
        else
        {
            FindObjectOfType<LoadingSceneManager>().LoadScene(target);
        }
    }
}
