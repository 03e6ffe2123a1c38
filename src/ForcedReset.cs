/*
 * Every frame, pressing the cross-platform "ResetObject" button reloads, by name, the scene at
 * index 0 of the loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(GUITexture))]

public class ForcedReset : MonoBehaviour
{
    private void Update()
    {
        if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("ResetObject"))
        {
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
