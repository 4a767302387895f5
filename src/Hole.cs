using UnityEngine;

public class Hole : MonoBehaviour
{
    public GameObject[] characters;
    public float respawnTime = 3;
    public bool detected;
    public bool canSpawn;
    private float _t;
    private GameObject selected;
    private bool canPush= true;
    // Use this for initialization 
    void Start()
    {

    }
        //Seteo los markers como detectados y reinicio el tiempo del timer
    public void OnDetected()
    {
        detected = true;
        // The first spawn comes within a second of detection. For example, with respawnTime 3 and
        // Random.value 0.4, the counter starts at 2.6 and a character spawns after 0.4 s.
        _t = respawnTime - Random.value;
    }
        //Seteo los marker como NO detectados y reinicio el tiempo del timer
    public void OnUnDetected()
    {
        detected = false;
        _t = 0;
    }

    public void OnHoleFinish()
    {
        // canPush blocks a second character until the current one's animation ends. This method is
        // called from Update and from MarkerButton.
        if (canPush)
        {
            canPush = false;
            int index = Random.Range(0, characters.Length);
            selected = characters[index];
            selected.SetActive(true);
            // The character needs an Animation in its children. The clip length sets how long the
            // character stays out.
            float animLength = selected.GetComponentInChildren<Animation>().clip.length;
            Invoke("TurnOffCharacter", animLength);
        }
    }

    public void ForceTurnOff()
    {
       
        // With respawnTime 3, setting the counter to 2 brings the next spawn about 1 s later.
        _t = 2;
     
        
    }

    void TurnOffCharacter()
    {
        selected.SetActive(false);
        canPush = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (detected && canSpawn) //Si el Hole esta detectado por la camara y el tiempo de respawn del personaje acaba de terminar en su hole respectivo
        {
            if (_t >= respawnTime)
            {
                _t = 0;
                OnHoleFinish(); 
            }
            else
            {
                // The counter advances only while the hole is detected and allowed to spawn.
                _t += Time.deltaTime; //Dividido por segundos
            }
        }
    }
}
