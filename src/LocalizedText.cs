/*
 * Refills a UI Text each frame with the string LocalizationManager returns for localizeKey, so a
 * language switch appears without reloading.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string localizeKey;
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (LocalizationManager.SharedInstance != null)
        {
            myText.text = LocalizationManager.SharedInstance.GetLocalizedString(localizeKey);
        }
    }
}
