using UnityEngine;

/// <summary>
/// Horn button: dims and plays the clip on touch down, restores and stops on release.
/// </summary>
public class touchHorn : MonoBehaviour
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
				myRay = Camra.ScreenPointToRay (touch.position);

				// hit and the finger are kept only from a touch that starts here, for that finger's
				// release.
				if (Physics.Raycast (myRay, out RaycastHit began) && began.collider.gameObject == gameObject) {
					hit = began;
					myFingerId = touch.fingerId;

					gameObject.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0.3f);
					GetComponent<AudioSource> ().PlayOneShot (adio);

				}
			}
			if (Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				// The null check covers a release with no touch held on the button.
				if (hit.collider != null && hit.collider.gameObject == gameObject && touch.fingerId == myFingerId)
				{
					hit = new RaycastHit ();
					gameObject.GetComponent<SpriteRenderer>().color = new  Color(1f, 1f, 1f, 1f);

					GetComponent<AudioSource>().Stop();
				}
			}
        }
    }
}
