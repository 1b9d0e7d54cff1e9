using UnityEngine;

/// <summary>
/// Camera button: each release on it steps the "cam" view 0 through 5 and back to 0.
/// </summary>
public class touchcamera : MonoBehaviour
{
    public Camera Camra;// Ray Cast touch camera
    RaycastHit hit; // physics raycast hit
    Ray myRay;
    public Touch touch;
    int myFingerId;
    public AudioClip adio;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);

            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                myRay = Camra.ScreenPointToRay(touch.position);

                if (Physics.Raycast(myRay, out RaycastHit began) && began.collider.gameObject == gameObject)
                {
                    hit = began;
                    myFingerId = touch.fingerId;

                    gameObject.GetComponent<SpriteRenderer>().color = new  Color(1f, 1f, 1f, 0.3f);
                }
            }
			if (Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				// Uses the hit stored on Began, so a release elsewhere still counts if the same
				// finger's touch started here.
				if (hit.collider != null && hit.collider.gameObject == gameObject && touch.fingerId == myFingerId) {
					hit = new RaycastHit ();

					gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);///reset buttons
					// Values outside 0..5, such as 3 or 8 set by the bus triggers, only advance if
					// they are in this chain; 8 is left unchanged.
					if (PlayerPrefs.GetInt ("cam") == 0) {
						PlayerPrefs.SetInt ("cam", 1);
					} else if (PlayerPrefs.GetInt ("cam") == 1) {
						PlayerPrefs.SetInt ("cam", 2);
					} else if (PlayerPrefs.GetInt ("cam") == 2) {
						PlayerPrefs.SetInt ("cam", 3);
					} else if (PlayerPrefs.GetInt ("cam") == 3) {
						PlayerPrefs.SetInt ("cam", 4);
					} else if (PlayerPrefs.GetInt ("cam") == 4) {
						PlayerPrefs.SetInt ("cam", 5);
					} else if (PlayerPrefs.GetInt ("cam") == 5) {
						PlayerPrefs.SetInt ("cam", 0);
					}
				}
			}
        }
    }
}
