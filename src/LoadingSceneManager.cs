using UnityEngine.SceneManagement;


//This class holds a method to change scenes via a button


public class LoadingSceneManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Stores the target where LoadingSceneTrigger reads it, then opens the loading scene.
    /// </summary>
    public void LoadScene(string targetName)
    {
        LoadingData.sceneToLoad = targetName;
        SceneManager.LoadScene("Loading Screen");
    }
}
