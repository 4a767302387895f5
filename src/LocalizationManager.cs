/*
 * Holds Spanish and English string tables as serializable dictionaries in one persistent shared
 * instance, with the chosen language kept in PlayerPrefs.
 */
using UnityEngine;


[System.Serializable]
public class MyDictionary : SerializableDictionary<string, string> { };

public class LocalizationManager : MonoBehaviour
{

    public static LocalizationManager SharedInstance;

    public MyDictionary textosEspañol;
    public MyDictionary textosEnglish;

    string gameLanguage= string.Empty;

    void Awake()
    {
        if (SharedInstance == null)
        {
            SharedInstance = this;
            DontDestroyOnLoad(gameObject);//El singleton persiste durante toda la aplicación a pesar de los cambios de escena
        }
        else if (!SharedInstance.Equals(this))
        {
            Destroy(gameObject);
        }

        if(!PlayerPrefs.HasKey("GameLanguage"))
        {
            PlayerPrefs.SetString("GameLanguage", "Español");
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void ChangeLanguage()
    {
        // Decides from the cached language, so the toggle depends on Update having read
        // PlayerPrefs at least once.
        if(gameLanguage=="Español")
        {
            PlayerPrefs.SetString("GameLanguage", "English");
        }
        else
        {
            PlayerPrefs.SetString("GameLanguage", "Español");
        }
    }

    public string GetLocalizedString(string key)
    {
        // Any value other than "Español", including the unset value before the first Update, reads
        // the English table.
        if (gameLanguage == "Español") {
			return textosEspañol [key];
		} else {
			return textosEnglish [key];
		}
    }

    // Update is called once per frame
    void Update()
    {
        
         // Re-read every frame, so a ChangeLanguage call shows in GetLocalizedString from the next
         // frame on.
         gameLanguage = PlayerPrefs.GetString("GameLanguage");
    }
}
