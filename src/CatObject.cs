using UnityEngine;

public class CatObject : MonoBehaviour
{
    void OnEnable()
    {
        AnimateCat();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void AnimateCat()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Appear");
        // The Disappear trigger fires two seconds after every enable. Invoke runs on scaled time,
        // so a pause delays it.
        Invoke("DisappearCat", 2);
    }

    public void DisappearCat()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Disappear");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
