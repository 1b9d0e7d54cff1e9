/*
 * Runs a main menu screen. When enabled it shows a banner ad and uses a PlayerPrefs counter to
 * open a rating prompt every third time until the player rates. Its buttons open store and social
 * pages or quit, and Escape shows an exit dialog. Play shows an interstitial ad and loads the next
 * scene asynchronously while filling a progress bar and percentage label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuNew : MonoBehaviour {

	public GameObject Loading;
	public AudioClip click;
	public Slider loadingbar;
	public Text loadintext;
	public GameObject exitdialoge;
	public GameObject RateUsDialog;

	void OnEnable()
	{
		AdsController.instance.ShowBannerTR();

// The count defaults to 1 and is read before this visit's increment. The reads go 1, 2, 3, so the
// prompt first opens on the third enable, then on the sixth, ninth and so on.
int showRateCount=PlayerPrefs.GetInt("ShowRateDialog",1);
// A missing key reads as 0, meaning the player has not rated yet.
int AlreadyRated=PlayerPrefs.GetInt("AlreadyRated");

if(AlreadyRated==1)
{
RateUsDialog.SetActive(false);
}

if(AlreadyRated==0 && showRateCount%3==0)
{
ShowRateDialog();

}
showRateCount++;

PlayerPrefs.SetInt("ShowRateDialog",showRateCount);
	}

public void ShowRateDialog()
	{
		RateUsDialog.SetActive(true);
	}

	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update()
	{
		// GetKey stays true for every frame the key is held, so this re-activates the dialog each
		// frame.
		if (Input.GetKey(KeyCode.Escape)) 
		{
			exitdialoge.SetActive(true);
		}


	}

	void playClickSound()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(click);

	}

	public void RateUsButton()
	{
		// Setting this flag hides the dialog and stops the periodic prompt on later enables.
		PlayerPrefs.SetInt("AlreadyRated",1);
		playClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trainrush");
	}

	public void RateUsLink()
	{
		PlayerPrefs.SetInt("AlreadyRated",1);
		playClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trainrush");
		RateUsDialog.SetActive(false);
	}

	public void MoreAppsButton()
		{
		playClickSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

		}
	public void ExitDialogYesButton(){
		playClickSound();
		Application.Quit();

	}
	public void ExitDialogNoButton(){
		playClickSound();
		exitdialoge.SetActive(false);

	}
	public void FB()
	{
		Application.OpenURL("https://www.facebook.com/ExampleStudio");
	}

	public void Play()
	{

AdsController.instance.ShowIntertestial();
		playClickSound ();
		Loading.SetActive (true);
		StartCoroutine (Wait ());
	}


	IEnumerator Wait() {
		AsyncOperation async = SceneManager.LoadSceneAsync("Level Selection");
		async.allowSceneActivation=true;
		while (!async.isDone) {
			// Progress is a 0 to 1 fraction, so it is scaled by 100. For example, 0.45 sets the
			// bar to 45 and the label to "45%".
			loadingbar.value = async.progress * 100;
			loadintext.text = Mathf.RoundToInt (loadingbar.value) + "%";
			Debug.Log (Mathf.RoundToInt (loadingbar.value));
			yield return null;
		
		}

	}


}
