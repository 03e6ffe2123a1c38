/*
 * Plays a white full-screen flash, then captures the rendered screen to a PNG in persistent
 * storage and opens the native share sheet with that file, a title and a message carrying a store
 * link. The flash alpha changes by flashSpeed per second, so with 10 each half lasts about a tenth
 * of a second. The flash image is deactivated before the capture, so it does not show in the
 * screenshot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Share : MonoBehaviour
{
    public Image blitz;
    private float flashSpeed = 10f;

    public void Share_Click() 
    {
        StartCoroutine(ShareScreenshot());
    }

    IEnumerator ShareScreenshot() 
    {
        blitz.gameObject.SetActive(true);
        float alpha = 0f;
        blitz.color = new Color(1f, 1f, 1f, alpha);
        while (blitz.color.a <= 1)
        {
            alpha = alpha + Time.deltaTime * flashSpeed;
            blitz.color = new Color(1f, 1f, 1f, alpha);
            yield return new WaitForEndOfFrame();
        }

        alpha = 1f;
        while (blitz.color.a >= 0)
        {
            alpha = alpha - Time.deltaTime * flashSpeed;
            blitz.color = new Color(1f, 1f, 1f, alpha);
            yield return new WaitForEndOfFrame();
        }

        blitz.gameObject.SetActive(false);

        string screenShotPath = Application.persistentDataPath + "/share.png";

        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
        // completed frame rather than a partial one.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        byte[] bytes = texture.EncodeToPNG();
        // Only the encoded bytes are needed for the file, so the texture is destroyed right away.
        Destroy(texture);

        System.IO.File.WriteAllBytes(screenShotPath, bytes);

        string message = string.Format("My ride from Top Speed Racing! Link: {0}", "https://play.google.com/store/apps/details?id=com.example.drivinggame");

        new NativeShare().AddFile(screenShotPath).SetTitle("Top Speed Racing Screenshot").SetSubject("Top Speed Racing Screenshot").SetText(message).Share();

        Analytics.CustomEvent("screenshot_share_intent");
    }
}
