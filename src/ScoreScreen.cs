/*
 * Counts the final score up from 0 to the game's total over about one second, then compares it
 * with the stored best. AnimateScore reads the target and starts the count, which Update advances.
 * When the count ends, Update calls CheckForNewRecord, which saves a higher score under
 * "RecordScore" and pops the new-record badge. Sharing hides the buttons 0.1 seconds before
 * ShareContent and shows them again 0.5 seconds after it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreScreen : MonoBehaviour 
{
    // References
    public Share shareManager;
    public Text scoreText;
    public GameObject buttonContainer;
    public GameObject newRecord;

    private float _t;
    private int _targetScore;
    private int _score;
    private bool _animate;

	// Use this for initialization
	void Start () 
    {
        
	}
	
    void OnEnable()
    {
        scoreText.text = string.Empty;
    }

    public void AnimateScore()
    {
        // int.Parse throws if the score text is not a plain integer, and then the count never
        // starts.
        _targetScore = int.Parse(GameManager.SharedInstance.scoreText.text);

        _animate = true;
    }

    public void CheckForNewRecord()
    {
        if( PlayerPrefs.HasKey("RecordScore") )
        {
            int record = PlayerPrefs.GetInt("RecordScore");

            // Only a strictly higher score replaces the record; a tie shows no badge.
            if( record < _targetScore )
            {
                PlayerPrefs.SetInt("RecordScore", _targetScore);
                newRecord.SetActive(true);
                iTween.PunchScale(newRecord,newRecord.transform.localScale * 0.25f,1f);
            }
        }
        else
        {
            PlayerPrefs.SetInt("RecordScore", _targetScore);
            newRecord.SetActive(true);
            iTween.PunchScale(newRecord,newRecord.transform.localScale * 0.25f,1f);
        }
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void ShareScore()
    {
        buttonContainer.SetActive(false);
        Invoke("GoToShare",0.1f);
    }

    private void GoToShare()
    {
        shareManager.ShareContent();
        Invoke("ReappearButtons",0.5f);
    }

    private void ReappearButtons()
    {
        buttonContainer.SetActive(true);
    }

	// Update is called once per frame
	void Update () 
    {
        if( _animate )
        {
            if( _t >= 1f )
            {
                _animate = false;
                _t = 1f;
                CheckForNewRecord();
            }
            else
            {
                _t = Mathf.Min(_t + Time.deltaTime, 1f);
            }

            // For example, a target of 7 at _t 0.5 shows ceil(3.5) = 4, and the last frame, with
            // _t at 1, shows the exact target.
            _score = Mathf.CeilToInt(_targetScore * _t);

            scoreText.text = _score.ToString();
        }
	}
}
