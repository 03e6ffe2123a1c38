/*
 * Shows the loading screen object and loads the scene at sceneIndex by build index asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{

    public int sceneIndex;

    public void LoadScene()
    {
        gameObject.SetActive(true);
        StartCoroutine(LoadYourAsyncScene());
    }

    System.Collections.IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneIndex);

        // The loop only waits for completion; no progress is displayed.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
