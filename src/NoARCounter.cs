using UnityEngine;
using UnityEngine.UI;

public class NoARCounter : MonoBehaviour {

	public Image myImg;
	public Sprite[] numberSprites;


	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// numberSprites needs at least three entries, ordered 3, 2, 1. SetNativeSize resizes the image
	/// to each sprite.
	/// </summary>
	public void GoThree()
	{
		myImg.sprite = numberSprites [0];
		myImg.SetNativeSize ();
	}

	public void GoTwo()
	{
		myImg.sprite = numberSprites [1];
		myImg.SetNativeSize ();
	}

	public void GoOne()
	{
		myImg.sprite = numberSprites [2];
		myImg.SetNativeSize ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
