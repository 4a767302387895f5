using System.Collections;
using UnityEngine;

public class Share : MonoBehaviour
{
    public void ShareContent()
    {
        StartCoroutine("TakeScreenshotAndShare");
    }

    //Captura la pantalla al final del frame, como GameManager.TakeScreenshotAndOpenScreen, y la comparte
    IEnumerator TakeScreenshotAndShare()
    {
        yield return new WaitForEndOfFrame();
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        SharePicture(screenTexture.EncodeToPNG());
        Destroy(screenTexture);
    }

    public void SharePicture(byte[] picture)
    {
        //Guardo la imagen en un archivo y se la paso al visor del teléfono para compartirla
        string path = Application.persistentDataPath + "/SharedPicture.png";
        System.IO.File.WriteAllBytes(path, picture);
        Application.OpenURL("file://" + path);
    }
}
