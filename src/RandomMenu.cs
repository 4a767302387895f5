/*
 * Chooses which of two menu layouts to show and keeps the choice in PlayerPrefs under
 * "MenuNumber". The first run picks one with even odds, and later loads reuse the stored number.
 * ToggleMenus swaps the visible layout and stores the new number.
 */
using UnityEngine;

public class RandomMenu : MonoBehaviour 
{
    public GameObject menu1;
    public GameObject menu2;

    void Awake()
    {
        if( !PlayerPrefs.HasKey("MenuNumber") )
        {
            float rand = Random.value;

            if( rand < 0.5f )
            {
                menu1.SetActive(true);
                PlayerPrefs.SetInt("MenuNumber",1);
            }
            else
            {
                menu2.SetActive(true);
                PlayerPrefs.SetInt("MenuNumber",2);
            }
        }
        else
        {
            int num = PlayerPrefs.GetInt("MenuNumber");

		    (num == 1 ? menu1 : menu2).SetActive (true);
        }
    }

    public void ToggleMenus()
    {
        int num = PlayerPrefs.GetInt("MenuNumber");

		if( num == 1)
        {
            menu1.SetActive(false);
            menu2.SetActive(true);
            PlayerPrefs.SetInt("MenuNumber",2);
        }
        else
        {
            menu2.SetActive(false);
            menu1.SetActive(true);
            PlayerPrefs.SetInt("MenuNumber",1);
        }
    }

	// Update is called once per frame
	void Update () 
	{
	
	}
}
