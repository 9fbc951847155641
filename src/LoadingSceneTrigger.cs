/*
 * On start, loads the scene named in LoadingData.sceneToLoad in the background and lets it
 * activate once loading finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneTrigger : MonoBehaviour
{
    private AsyncOperation operation;

    private void Start()
    {
        StartCoroutine(LoadSceneAsync());
    }

    private IEnumerator LoadSceneAsync()
    {
        operation = SceneManager.LoadSceneAsync(LoadingData.sceneToLoad);

        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            // While activation is held back, Unity stops progress at 0.9, so reaching 0.9 means
            // loading is done.
            if (operation.progress >= 0.9f)
            {
                operation.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
