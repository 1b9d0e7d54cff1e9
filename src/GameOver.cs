/*
 * Shows the end-of-level screen and handles its buttons. Awake reads the "GameOver" string from
 * PlayerPrefs and uses it to pick a sound and an animation. On a completed level it also updates
 * counters and unlocks, and it shows the time and the earnings. Update then casts a ray from the
 * mouse each frame and passes the hit to buttonFunctions, which restarts, returns to the menu,
 * loads the next level or closes the rating dialog. State is kept only in PlayerPrefs keys,
 * several of which are read here but never set.
 */
using UnityEngine;



public class GameOver : MonoBehaviour {

	public AudioClip adio;
	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public	GameObject buttons;
	public	GameObject restartButton;
	public	GameObject mainMenuButton;
	public	GameObject nextButton;
	public	GameObject loading;
	public	GameObject earningTxt;
	public	GameObject totalEarningTxt;
	public	GameObject coinTxt;
	public	GameObject levelTxt;
	public	GameObject timeTxt;
	public	GameObject dialog;
	public	GameObject dialogYesButton;
	public	GameObject dialogNoButton;

	public AudioClip levelCompleteClip;
	public AudioClip gameOverClip;
	AudioSource mAudioSource1;
	AudioSource mAudioSource2;
	public AudioClip gameoverclip;
	public AudioClip levelclearclip;
	public int totalEarning;
	// Use this for initialization
	void Start ()
	{
	}

	void Awake ()
	{
		Debug.Log (PlayerPrefs.GetString ("GameOver"));


		// if level failed to comple due to time beyond the error
		if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {
			GetComponent<AudioSource> ().PlayOneShot (gameoverclip, 1);
		
			timeUp.transform.GetComponent<Animation> ().Play ();

		}

		// if level failed to comple due to crash
		if (PlayerPrefs.GetString ("GameOver") == "Crash") {
			GetComponent<AudioSource> ().PlayOneShot (gameoverclip, 1);
			crash.transform.GetComponent<Animation> ().Play ();

		}

		// if level is completed
		if (PlayerPrefs.GetString ("GameOver") == "LevelComplete") {
			PlayerPrefs.SetInt ("CBGO", PlayerPrefs.GetInt ("CBGO") + 1);
			// The next level is unlocked only when the finished level is the highest one unlocked.
			// For example, with UnlockedLevel 5, finishing Level 5 raises it to 6, while replaying
			// Level 3 leaves it at 5.
			if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
			GetComponent<AudioSource> ().PlayOneShot (levelCompleteClip, 1);

			// RateUs stays 0 until the yes button sets it to 1, so the dialog animates after every
			// completion until then.
			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				dialog.transform.GetComponent<Animation> ().Play ();
			}


			// Levels below 20 play the panel animation. Level 20 only activates the panel, and
			// higher levels do neither.
			if (PlayerPrefs.GetInt ("Level") < 20) {
			
				levelComplete.transform.GetComponent<Animation> ().Play ();
			}

			if (PlayerPrefs.GetInt ("Level") == 20) {
				levelComplete.SetActive (true);
			}


	
		}

		// CBGO is reset to 0 only when it is a multiple of three, so the third completion turns 3
		// back into 0.
		if(PlayerPrefs.GetInt("CBGO") % 3!=0 && PlayerPrefs.GetInt("AdColShowed")==1)
		{
		}
		else if(PlayerPrefs.GetInt("CBGO")%3==0)
		{
			PlayerPrefs.SetInt ("CBGO",0);

		}

	
		// The total is computed for display only and is not saved back.
		totalEarning = PlayerPrefs.GetInt ("TotalEarning") + PlayerPrefs.GetInt ("Earning");
		timeTxt.transform.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("Timeee")+"sec";
		earningTxt.transform.GetComponent<TextMesh>().text = PlayerPrefs.GetInt ("Earning").ToString();
		totalEarningTxt.transform.GetComponent<TextMesh>().text = " $ " + totalEarning;

	}



	
	void Update ()
	{

		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		// An action fires only on the frame the button is released over a collider.
		if (Physics.Raycast (myRay, out hit) && Input.GetMouseButtonUp (0)) {
			buttonFunctions (hit);

		}

	}

	
	RaycastHit hit;
	Ray myRay;


	/// <summary>
	/// The checks are separate ifs, so one hit is tested against every tag and both dialog buttons.
	/// </summary>
	void buttonFunctions (RaycastHit mhit)
	{
		if (mhit.collider.tag == "re") {

			loading.SetActive (true);
			Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
		
		}
		
		if (mhit.collider.tag == "menu") {

			loading.SetActive (true);
			
			Application.LoadLevel ("Main Menu");
		}
		
		// Level is raised before the load, so Level 7 loads "Level8". At level 20 "next" does
		// nothing.
		if (mhit.collider.tag == "next" && PlayerPrefs.GetInt ("Level") < 20) {
			
			// Set at most once, on the first "next" after a completed level.
			if (PlayerPrefs.GetInt ("AdColShowed") == 0 && PlayerPrefs.GetString ("GameOver") == "LevelComplete") {

				PlayerPrefs.SetInt ("AdColShowed", 1);
			
			}

			loading.SetActive (true);

			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
			
		}





		if (mhit.collider.gameObject == dialogYesButton.gameObject) {
			GetComponent<AudioSource>().PlayOneShot(adio,1);
			Application.OpenURL("market://details?id=com.example.speedtrainsimulator3d");
			PlayerPrefs.SetInt ("RateUs", 1);
			// Slides the dialog to y -5 over one second.
			iTween.MoveTo (dialog, iTween.Hash ("y", -5f,"easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
		}
		
		
		if (mhit.collider.gameObject == dialogNoButton.gameObject) {
			GetComponent<AudioSource>().PlayOneShot(adio,1);
			iTween.MoveTo (dialog, iTween.Hash ("y", -5f,"easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
		}
}




}
