/*
 * Moves this object to pos43 when the screen is close to 4:3 and to otherPos on any other shape,
 * once in Awake.
 */
using UnityEngine;

public class NoARCameraFix : MonoBehaviour 
{
    public Vector3 pos43;
    public Vector3 otherPos;

    void Awake()
    {
        float ratio = (float)Screen.width / Screen.height;

        if (Mathf.Abs(ratio - 1.3333334f) < 0.01f)
        {
            transform.position = pos43;
        }
        else
        {
            transform.position = otherPos;
        }
    }

	// Update is called once per frame
	void Update () 
    {
	
	}
}
