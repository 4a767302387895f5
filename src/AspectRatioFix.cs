/*
 * Sets the main camera's orthographic size once at startup from the screen's width-to-height
 * ratio, using the inspector value for the first listed aspect the ratio matches within 0.01; any
 * other ratio leaves the camera unchanged.
 */
using UnityEngine;

public class AspectRatioFix : MonoBehaviour
{
    public float size16_9;
    public float size16_10;
    public float size5_4;
    public float size4_3;
    public float size3_2;
    // Use this for initialization
    void Start()
    {
        // The float cast avoids integer division; e.g. 1920/1080 gives 1.778, within 0.01 of 16/9,
        // so size16_9 is used.
        var wScale = (float)Screen.width / Screen.height;
        Debug.Log(Screen.width + " / " + Screen.height + " / " + wScale);
        if (Mathf.Abs(wScale - 16f / 9f) < 0.01f)
        { //16:9
            Camera.main.orthographicSize = size16_9;
        }
        else if (Mathf.Abs(wScale - 16f / 10f) < 0.01f)
        { //16:10
            Camera.main.orthographicSize = size16_10;
        }
        else if (Mathf.Abs(wScale - 5f / 4f) < 0.01f)
        { //5:4 
            Camera.main.orthographicSize = size5_4;
        }
        else if (Mathf.Abs(wScale - 4f / 3f) < 0.01f)
        { //4:3
            Camera.main.orthographicSize = size4_3;
        }
        else if (Mathf.Abs(wScale - 3f / 2f) < 0.01f)
        { //3:2
            Camera.main.orthographicSize = size3_2;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
