/*
 * Shows the game manager's stored screenshot in a preview image and sets the widths of the preview
 * and backing image from the screen's aspect ratio each time the object is enabled. The download
 * and share methods both encode the preview sprite's texture as PNG bytes. Download writes them to
 * a folder under persistent data and share hands them to the share component, and both then ask
 * the game manager to close the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotScreen : MonoBehaviour {

    public Share shareManager;

    public Image screenshotPreview;

    public Image back;

    public float previewWidth4_3;
    public float previewWidthOther;

    public float backWidth4_3;
    public float backWidthOther;

    void OnEnable()
    {
        screenshotPreview.sprite = GameManager.SharedInstance.tempScreenshot;

        float aspectRatio = (float)Screen.width / Screen.height;

        // The 0.01 tolerance lets 1024x768 (1.3333) match 4:3, while 1920x1080 (1.7778) takes the
        // other widths; only widths change, heights keep their current values.
        if (Mathf.Abs(aspectRatio - 4.0f / 3.0f) < 0.01f)
        {
            back.rectTransform.sizeDelta = new Vector2(backWidth4_3, back.rectTransform.sizeDelta.y);

            screenshotPreview.rectTransform.sizeDelta = new Vector2(previewWidth4_3, screenshotPreview.rectTransform.sizeDelta.y);
        }
        else
        {
            back.rectTransform.sizeDelta = new Vector2(backWidthOther, back.rectTransform.sizeDelta.y);
            screenshotPreview.rectTransform.sizeDelta = new Vector2(previewWidthOther, screenshotPreview.rectTransform.sizeDelta.y);
        }
    }

	void Start () {

    }

    public void DownloadScreenshot()
    {
        // The folder must exist before WriteAllBytes, which does not create missing directories.
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/DownloadedScreenshots/"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/DownloadedScreenshots/");
        }

        System.DateTime now = System.DateTime.Now;
        // Every field after the year is zero-padded to two digits so names sort in time order; two
        // saves in the same second share a name, and the later write replaces the earlier file.
        string timestamp = "BotBot_" + now.Year + now.Month.ToString("00") + now.Day.ToString("00") + now.Hour.ToString("00") + now.Minute.ToString("00") + now.Second.ToString("00");

        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/DownloadedScreenshots/" + timestamp + ".png", screenshotPreview.sprite.texture.EncodeToPNG());

        GameManager.SharedInstance.CloseScreenshotScreen();
    }

    public void ShareScreenshot()
    {
        shareManager.SharePicture(screenshotPreview.sprite.texture.EncodeToPNG());
        GameManager.SharedInstance.CloseScreenshotScreen();
    }

	void Update () {
	
	}
}
