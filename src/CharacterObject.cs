using UnityEngine;

public class CharacterObject : MonoBehaviour
{
    public string appearSound;
    public GameManager.ENEMY_TYPES myType;
    public ParticleSystem part;
    public Hole hole;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        if (AudioManager.SharedInstance != null)
        {
            // The appear sound plays on every activation, not just the first.
            AudioManager.SharedInstance.PlayOneShotClip(appearSound, 1);
        }
    }

    //Cuando tengo el personaje (osea la scena del prefab activa) y hago click
    void OnMouseUpAsButton()
    {
        part.Play();

        // Tapping shortens the hole's wait before its next spawn, adds to the score, and then
        // hides this character.
        hole.ForceTurnOff();
        if (AudioManager.SharedInstance != null)
        {
            AudioManager.SharedInstance.PlayOneShotClip("golpe", 1);
            AudioManager.SharedInstance.PlayOneShotClip("aplastado", 1);
        }
        GameManager.SharedInstance.GainScore(myType);
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
