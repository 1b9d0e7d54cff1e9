/*
 * Drives a main menu by casting a ray from the main camera through the mouse each frame and, when
 * the left button is released over a collider, matching the hit object against the assigned
 * buttons. Each match plays the click clip and then loads the level selection scene, opens a store
 * page or mail draft, quits, or slides the exit dialog away. Escape plays the exit dialog's
 * animation.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public AudioClip adio;
	public GameObject loading;
	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject feedbackButton;	
	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;
	private RaycastHit hit;
	private Ray myRay;
	public GameObject settings;

	void Awake ()
	{
	}

	void Start ()
	{
		settings.SetActive (false);
		// Runs on every menu start, so "check" is reset to 0 and "Vehicle" to 1 each time.
		PlayerPrefs.SetInt ("check", 0);
		PlayerPrefs.SetInt ("Vehicle", 1);
		if (PlayerPrefs.GetInt ("start") !=1) 
		{
			PlayerPrefs.SetInt("start",1);
		}
	}

	void Update ()
	{
		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		// The raycast runs every frame; only the release check gates the action, and hits on
		// unlisted colliders do nothing.
		if (Physics.Raycast (myRay, out hit) && Input.GetMouseButtonUp (0)) 
		{		
				buttonFunctions (hit);
		}
			
		// GetKey stays true while held, so Play is called again each frame.
		if (Input.GetKey (KeyCode.Escape)) 
		{
			exitDialog.transform.GetComponent<Animation>().Play();
		}
	}

	void buttonFunctions (RaycastHit mhit)
		{
		if (mhit.collider.gameObject == playButton.gameObject)
			{
				loading.SetActive (true);
				// Alpha 0 hides the play button while the scene loads.
				playButton.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				GetComponent<AudioSource> ().PlayOneShot (adio);
				Application.LoadLevel ("Level Selection");
			}
			
		if (mhit.collider.gameObject == moreappsButton.gameObject)
			{
				GetComponent<AudioSource> ().PlayOneShot (adio);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=syviTia+Studio");
			}
		if (mhit.collider.gameObject == feedbackButton.gameObject)
			{
				GetComponent<AudioSource> ().PlayOneShot (adio);
				SendFeedbackMail ();
			}	
		if (mhit.collider.gameObject == exitDialogYesButton.gameObject)
			{
				GetComponent<AudioSource> ().PlayOneShot (adio);
				if (Application.platform == RuntimePlatform.Android)
				{
					Application.Quit ();
				} 
				else
				{
					Application.Quit ();
				}
			}
		if(mhit.collider.gameObject==exitDialogNoButton.gameObject)
			{
				GetComponent<AudioSource> ().PlayOneShot (adio);
				// Moves the dialog to y = -20 over one second, easing in past its start.
				iTween.MoveTo (exitDialog, iTween.Hash ("y", -20f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
			}
		}
	public void SendFeedbackMail ()
	{
		Application.OpenURL ("mailto:YOUR_EMAIL?subject=Feedback");
	}
}
